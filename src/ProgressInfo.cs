namespace DalraVel
{
	/// <summary>
	/// How far something is: the current count (none yet when null) of a total.
	/// </summary>
	public class ProgressInfo
	{
		public long? Current { get; set; }
		public long Total { get; set; }
	}
}
