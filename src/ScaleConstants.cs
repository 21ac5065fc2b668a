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

		// FilterTest: the default font (the first entry of ViewUtils.GetFontList).
		public static readonly FontEntry Default = ViewUtils.GetFontList()[0];
		// ExportTest: a schedule's scale when nothing scales it.
		public static double Normal = 1;
	}
}
