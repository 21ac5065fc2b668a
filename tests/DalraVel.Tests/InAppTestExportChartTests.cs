using System.Linq;
using Xunit;

namespace DalraVel.Tests
{
	/// <summary>
	/// ExportTest and ChartTest (ExportTest.cs) run as RunAll runs them, with TestRunner.DefaultOptions' flags for their
	/// groups: each flag switches on its batches, which build their views on the host's root and take them away.
	/// </summary>
	public class InAppTestExportChartTests
	{
		[Fact]
		public void J1_15_ExportTest_LogsTheBatchesOfEachGroupItsFlagsSwitchOn()
		{
			var host = InAppTestRunTests.Host();
			var options = new BenchmarkOptions { ghpp = 1, Export = new ExportOptions { Resources = true, LocationView = true, PointPicker = true, Timeline = true, Geometry = true, Splash = true, Panels = true, Fonts = true } };
			string off = ScreenApp.Log(() => new ExportTest(options, host).RunAsync().Wait());
			options.RunExportTests = true;
			string all = ScreenApp.Log(() => new ExportTest(options, host).RunAsync().Wait());
			options.Export.Resources = options.Export.Timeline = false;
			string some = ScreenApp.Log(() => new ExportTest(options, host).RunAsync().Wait());

			Assert.Equal("", off);
			var keys = "npnp-1 npnp-2 npnp-3 dlnp fhmp qrlp cmgp-rhgp cmgp-clgp fpfp pbfp pppn pgdm".Split(' ').Select(key => "rpfm." + key);
			Assert.Equal(keys, InAppTestRunTests.Batches(all));
			Assert.Equal(keys.Where(key => !key.StartsWith("rpfm.npnp") && key != "rpfm.dlnp" && !key.StartsWith("rpfm.cmgp")), InAppTestRunTests.Batches(some));
			Assert.Empty(host.Root.Children);
		}

		[Fact]
		public void J1_15_ChartTest_LogsABatchForEachWrapperItsFlagsSwitchOn()
		{
			var host = InAppTestRunTests.Host();
			var chart = TestRunner.DefaultOptions.Chart;
			var options = new BenchmarkOptions { ghpp = 1, Chart = new LayoutOptions2 { Elements = chart.Elements, Lines = chart.Lines, Images = chart.Images, Texts = chart.Texts, Paths = chart.Paths } };
			string off = ScreenApp.Log(() => new ChartTest(options, host).Prepare());
			options.RunChartTests = true;
			string all = ScreenApp.Log(() => new ChartTest(options, host).Prepare());
			options.Chart.Lines = options.Chart.Texts = false;
			string some = ScreenApp.Log(() => new ChartTest(options, host).Prepare());

			Assert.Equal("", off);
			Assert.Equal(new[] { "qcrn.qcrn", "qcrn.pqh", "qcrn.nbnn", "qcrn.gbnm", "qcrn.cnmm" }, InAppTestRunTests.Batches(all));
			Assert.Equal(new[] { "qcrn.qcrn", "qcrn.nbnn", "qcrn.cnmm" }, InAppTestRunTests.Batches(some));
		}
	}
}
