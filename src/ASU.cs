namespace DalraVel
{
	/// <summary>
	/// A type that ConnectionTest's checks only build; it adds no member.
	/// </summary>
	public class ASU
	{
		public ASU(string key, ResponseEntry entry)
		{
		}
	}
}
