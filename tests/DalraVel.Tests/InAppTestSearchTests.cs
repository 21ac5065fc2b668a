using System.Linq;
using Xunit;

namespace DalraVel.Tests
{
	/// <summary>
	/// SearchTest run as RunAll runs it, with TestRunner.DefaultOptions' values for its group (and its own
	/// switch, which DefaultOptions sets off): what each flag switches on is what it logs, and every control
	/// it adds to the root frame is taken out again.
	/// </summary>
	public class InAppTestSearchTests
	{
		[Fact]
		public void J1_15_SearchTest_LogsABatchForEachControlItsFlagsSwitchOn()
		{
			var controls = new SortOptions();
			foreach (var flag in typeof(SortOptions).GetFields())
				flag.SetValue(controls, true);
			var options = new BenchmarkOptions { ghpp = 1, Controls = controls };
			var host = InAppTestRunTests.Host();
			AppSettings.CacheEnabled = true;
			string off = ScreenApp.Log(() => new SearchTest(options, host).RunAsync().Wait());
			options.RunControlTests = true;
			string all = ScreenApp.Log(() => new SearchTest(options, host).RunAsync().Wait());
			bool cacheAfterAll = AppSettings.CacheEnabled;
			AppSettings.CacheEnabled = true;
			options.Controls.CardView = options.Controls.ContentRenderer = false;
			string some = ScreenApp.Log(() => new SearchTest(options, host).RunAsync().Wait());

			Assert.Equal("", off);
			var cards = "dll ggl hgl dgl phl lhl".Split(' ').Select(key => "qgfm.gqqm-" + key);
			var others = "dqqm hpqm fpqm rpqm-dgl rpqm-phl pnqm fmqm plqm mlqm rlqm hqpm cnfm".Split(' ').Select(key => "qgfm." + key);
			Assert.Equal(cards.Concat(others), InAppTestRunTests.Batches(all));
			Assert.Equal(others.Where(key => key != "qgfm.rlqm"), InAppTestRunTests.Batches(some));
			// The renderer batch turns the renderers' cache off; the controls leave the root frame empty.
			Assert.False(cacheAfterAll);
			Assert.True(AppSettings.CacheEnabled);
			Assert.Empty(host.Root.Children);
		}
	}
}
