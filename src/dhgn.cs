namespace DalraVel
{
	/// <summary>
	/// Calls that ConnectionTest's checks make, which do nothing.
	/// </summary>
	public static class dhgn
	{
		public static void hbc(string first, string second)
		{
		}
	}
}
