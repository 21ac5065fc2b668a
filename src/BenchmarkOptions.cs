namespace DalraVel
{
	/// <summary>
	/// What the in-app tests run (TestRunner.DefaultOptions): the passes of each batch (ghpp, a test's
	/// Version), each test's switch, and the group of flags that gates its batches. A group and its flags
	/// carry the names the tests read where a batch's ResultLog key names them ("mqr.lmcn" is
	/// Summary.TypeMapCreation); the other flags keep the names they are set or read under.
	/// </summary>
	public class BenchmarkOptions
	{
		public int ghpp;

		// Set by TestRunner.DefaultOptions; no test reads them.
		public bool dgmm, rmmm, bdmm, cfmm, lrmm, prmm, lhmm, hrmm, dmmm;

		// Read by the tests; DefaultOptions sets none of them.
		public bool ChecksEnabled, AllTestSwitch, RunAll, RunControlTests, RunExportTests, RunChartTests, RunBuilderTests, DataChecksEnabled, SummaryEnabled;

		public GridOptions CoreFeatures;
		public ChartOptions Switches;
		public FilterOptions Enabled;
		public PrintOptions DataFeatures;
		public SortOptions Controls;
		public ExportOptions Export;
		public LayoutOptions2 Chart;
		public ColumnOptions Builders;
		public ViewOptions2 Summary;
	}
}
