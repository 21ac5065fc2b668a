namespace DalraVel
{
	/// <summary>
	/// What the in-app tests run (TestRunner.DefaultOptions): the passes of each batch (ghpp, a test's
	/// Version), each test's switch, and the group of flags that gates its batches. A group and its flags
	/// carry the names the tests read where a batch's ResultLog key names them ("mqr.lmcn" is
	/// Summary.TypeMapCreation), and a switch the name its test reads (it stands just before that test's
	/// group in DefaultOptions); the other flags keep the names they are set or read under.
	/// </summary>
	public class BenchmarkOptions
	{
		public int ghpp;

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
