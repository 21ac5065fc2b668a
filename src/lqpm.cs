namespace DalraVel
{
	/// <summary>
	/// Calls that ConnectionTest's checks make, which do nothing.
	/// </summary>
	public static class lqpm
	{
		public static void bncn(object value)
		{
		}
	}
}
