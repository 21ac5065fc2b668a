using System.Linq;
using Xunit;

namespace DalraVel.Tests
{
	/// <summary>
	/// RenderBenchmark run as RunAll runs it, with TestRunner.DefaultOptions' values for its group (and its own
	/// switch, which DefaultOptions sets off): what each flag switches on is what it logs.
	/// </summary>
	public class InAppTestRenderBenchmarkTests
	{
		[Fact]
		public void J1_15_RenderBenchmark_LogsABatchForEachRendererItsFlagsSwitchOn()
		{
			var switches = new ChartOptions();
			foreach (var flag in typeof(ChartOptions).GetFields())
				flag.SetValue(switches, true);
			var options = new BenchmarkOptions { ghpp = 1, Switches = switches };
			string off = ScreenApp.Log(() => new RenderBenchmark(options, InAppTestRunTests.Host()).RunAsync().Wait());
			options.AllTestSwitch = true;
			string all = ScreenApp.Log(() => new RenderBenchmark(options, InAppTestRunTests.Host()).RunAsync().Wait());
			options.Switches.ScenePresenter = options.Switches.Displays = false;
			string some = ScreenApp.Log(() => new RenderBenchmark(options, InAppTestRunTests.Host()).RunAsync().Wait());

			Assert.Equal("", off);
			var keys = "nfpp npnp cmgp fpfp gbrp pppn cngn lmcn qcrn bqqm mpfm bpdm pgdm rhdm".Split(' ').Select(key => "nfpp." + key);
			Assert.Equal(keys, InAppTestRunTests.Batches(all));
			Assert.Equal(keys.Where(key => key != "nfpp.cmgp" && key != "nfpp.rhdm"), InAppTestRunTests.Batches(some));
		}
	}
}
