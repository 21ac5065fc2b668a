using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace DalraVel.Tests
{
	/// <summary>
	/// FilterTest run as RunAll runs it, with TestRunner.DefaultOptions' widget flags: each flag switches on the
	/// batch that builds its widget on the host's root and takes it away again.
	/// </summary>
	public class InAppTestFilterTests
	{
		/// <summary>The keys of the batches in the log, in order (a key may hold a space).</summary>
		public static string[] Batches(string log)
		{
			return Regex.Matches(log, @"^E/DalraVel: (.+) x1: \d+ ms\r?$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
		}

		[Fact]
		public void J1_15_FilterTest_LogsABatchForEachWidgetItsFlagsSwitchOn()
		{
			var host = InAppTestRunTests.Host();
			var options = new BenchmarkOptions { ghpp = 1, Enabled = new FilterOptions { ImageCell = true } };
			string off = ScreenApp.Log(() => new FilterTest(options, host).RunAsync().Wait());
			options.RunAll = true;
			string images = ScreenApp.Log(() => new FilterTest(options, host).RunAsync().Wait());
			foreach (var flag in typeof(FilterOptions).GetFields())
				flag.SetValue(options.Enabled, true);
			options.Enabled.ImageCell = false;
			string all = ScreenApp.Log(() => new FilterTest(options, host).RunAsync().Wait());

			Assert.Equal("", off);
			Assert.Equal(new[] { "gnpm.bcqm", "bcqm-qqrp (gghm)", "bcqm-lmmm" }, Batches(images));
			// The image that is loaded from its storage choice falls back to the default icon.
			Assert.Contains("E/DalraVel: rcqm ddcn dpgp:", images);
			var keys = "nhqm fhqm chqm grqm hbqm fbqm cbqm qqpm cqpm hppm fppm rppm lnpm cnpm dnfm".Split(' ').Select(key => "gnpm." + key);
			Assert.Equal(keys, Batches(all));
			Assert.DoesNotContain("nbgp bfg(s)", all);
			Assert.Empty(host.Root.Children);
		}
	}
}
