namespace DalraVel
{
	/// <summary>
	/// An entry of the app's state: whether it is an emergency.
	/// </summary>
	public interface IDebugEntry
	{
		bool IsEmergency { get; }
	}
}
