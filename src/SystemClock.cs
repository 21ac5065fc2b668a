namespace DalraVel
{
	/// <summary>
	/// The system's clock (TypeMapFactory's IClock). It adds no member.
	/// </summary>
	public class SystemClock : IClock
	{
	}
}
