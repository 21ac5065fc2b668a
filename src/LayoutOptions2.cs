namespace DalraVel
{
	// LayoutOptions2: TestRunner's LayoutOptions (ChartTest's flags), renamed; 003's LayoutOptions (a layout cell) keeps the name.
	/// <summary>
	/// ChartTest's batches (BenchmarkOptions.Chart, logged as "qcrn.*"): the first commit's group {qcrn, gqh, hbnn,
	/// cbnm, pmmm}, in order the flags the test reads, Elements ("qcrn.qcrn"), Lines, Images, Texts, Paths.
	/// </summary>
	public class LayoutOptions2
	{
		public bool Elements, Lines, Images, Texts, Paths;
	}
}
