namespace DalraVel
{
	/// <summary>
	/// The scale's constants: the number of levels (the level slider runs 0 to 2).
	/// </summary>
	public static class ScaleConstants
	{
		public const int LevelCount = 3;
		public static int dlfp;

		public static void gmdp(int value)
		{
		}
	}
}
