using System.Linq;
using Xunit;

namespace DalraVel.Tests
{
	/// <summary>
	/// SummaryTest run as RunAll runs it (Prepare), with its own switch and Summary flags: each flag switches on one
	/// measurement, a batch of its own.
	/// </summary>
	public class InAppTestSummaryTests
	{
		[Fact]
		public void J1_15_SummaryTest_LogsABatchForEachMeasurementItsFlagsSwitchOn()
		{
			var host = InAppTestRunTests.Host();
			var options = new BenchmarkOptions { ghpp = 1, Summary = new ViewOptions2 { TypeMapCreation = true, ProbeCreation = true, ViewCreation = true, TestCreation = true, EmptyLoop = true, SceneRendering = true } };
			string off = ScreenApp.Log(() => new SummaryTest(options, host).Prepare());
			options.SummaryEnabled = true;
			string all = ScreenApp.Log(() => new SummaryTest(options, host).Prepare());
			options.Summary.ViewCreation = options.Summary.EmptyLoop = false;
			string some = ScreenApp.Log(() => new SummaryTest(options, host).Prepare());

			Assert.Equal("", off);
			var keys = "lmcn mfpm fnnm lmmm gflm bpdm".Split(' ').Select(key => "mqr." + key);
			Assert.Equal(keys, InAppTestRunTests.Batches(all));
			Assert.Equal(keys.Where(key => key != "mqr.fnnm" && key != "mqr.gflm"), InAppTestRunTests.Batches(some));
			Assert.Empty(host.Root.Children);
		}
	}
}
