namespace DalraVel
{
	/// <summary>
	/// Calls that ConnectionTest's checks make, which do nothing.
	/// </summary>
	public static class mfqm
	{
		public static void nbc(UEU kind)
		{
		}
	}
}
