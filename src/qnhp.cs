namespace DalraVel
{
	/// <summary>
	/// A type that ConnectionTest's checks only build; it adds no member.
	/// </summary>
	public class qnhp
	{
	}
}
