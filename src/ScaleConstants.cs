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

		// FilterTest: the default font (the first entry of ViewUtils.GetFontList).
		public static readonly FontEntry Default = ViewUtils.GetFontList()[0];
		// ExportTest: a schedule's scale when nothing scales it.
		public static double Normal = 1;
	}
}
