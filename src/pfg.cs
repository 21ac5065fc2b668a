namespace DalraVel
{
	/// <summary>
	/// A probe built on an EmptyProbe that ConnectionTest's checks only build; it adds no member.
	/// </summary>
	public class pfg
	{
		public pfg(EmptyProbe probe)
		{
		}
	}
}
