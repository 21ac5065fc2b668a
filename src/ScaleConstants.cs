namespace DalraVel
{
	/// <summary>
	/// The constants of a scale.
	/// </summary>
	public static class ScaleConstants
	{
		public static int dlfp;

		public static void gmdp(int value)
		{
		}
	}
}
