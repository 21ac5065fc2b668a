namespace DalraVel
{
	// LayoutOptions2: TestRunner's LayoutOptions (ChartTest's flags), renamed; 003's LayoutOptions (a layout cell) keeps the name.
	/// <summary>
	/// ChartTest's batches (BenchmarkOptions.Chart, logged as "qcrn.*"): Elements is "qcrn.qcrn"; the other
	/// flags that DefaultOptions sets are paired by no key, and the test reads its own.
	/// </summary>
	public class LayoutOptions2
	{
		public bool Elements, gqh, hbnn, cbnm, pmmm;
		public bool Lines, Images, Texts, Paths;
	}
}
