using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace DalraVel.Tests
{
	/// <summary>
	/// Each in-app test run with TestRunner.DefaultOptions' values for its group (and its own switch, which
	/// DefaultOptions sets off), as RunAll runs it: what each flag switches on is what the test logs.
	/// </summary>
	public class InAppTestRunTests
	{
		public static HostContext Host()
		{
			var activity = new Android.App.Activity();
			return new HostContext { Activity = activity, Root = new ContainerFrame(activity) };
		}

		/// <summary>The keys of the batches in the log, in order, each followed by its summary line.</summary>
		public static string[] Batches(string log)
		{
			var lines = log.Split(System.Environment.NewLine).Where(line => line.Length > 0).ToArray();
			for (int i = 0; i < lines.Length; i++)
			{
				if (Regex.IsMatch(lines[i], @"x\d+: \d+ ms$"))
					Assert.Equal("E/DalraVel: " + "".PadLeft(21) + "hgln nbgp qdg.", lines[i + 1]);
			}
			return lines.Select(line => Regex.Match(line, @"^E/DalraVel: (\S*) x1: \d+ ms$")).Where(m => m.Success).Select(m => m.Groups[1].Value).ToArray();
		}

		[Fact]
		public void J1_15_ReportTest_LogsTheDataBatchesItsFlagsSwitchOn()
		{
			var options = new BenchmarkOptions { ghpp = 1, DataFeatures = new PrintOptions { BmrEnabled = true, MqbpEnabled = true, MfpmEnabled = true, LmmmDataEnabled = true } };
			string off = ScreenApp.Log(() => new ReportTest(options, Host()).Prepare());
			options.DataChecksEnabled = true;
			string all = ScreenApp.Log(() => new ReportTest(options, Host()).Prepare());
			options.DataFeatures.MqbpEnabled = false;
			string some = ScreenApp.Log(() => new ReportTest(options, Host()).Prepare());

			Assert.Equal("", off);
			Assert.Equal(new[] { "ndqm.bmr", "ndqm.mqbp", "ndqm.mfpm", "ndqm.lmmm" }, Batches(all));
			Assert.Equal(new[] { "ndqm.bmr", "ndqm.mfpm", "ndqm.lmmm" }, Batches(some));
		}

		[Fact]
		public void J1_15_GridTest_LogsABatchForEachBuilderItsFlagsSwitchOn()
		{
			var options = new BenchmarkOptions { ghpp = 1, Builders = new ColumnOptions { Shapes = true, Clips = true, Effects = true, Scenes = true, Gradients = true, Transforms = true } };
			string off = ScreenApp.Log(() => new GridTest(options, Host()).Prepare());
			options.RunBuilderTests = true;
			string all = ScreenApp.Log(() => new GridTest(options, Host()).Prepare());
			options.Builders.Effects = false;
			string some = ScreenApp.Log(() => new GridTest(options, Host()).Prepare());

			Assert.Equal("", off);
			Assert.Equal(new[] { "pbfm.gcgp", "pbfm.gbcp", "pbfm.phnn", "pbfm.qcgn", "pbfm.bdlm", "pbfm.mrfm" }, Batches(all));
			Assert.Equal(new[] { "pbfm.gcgp", "pbfm.gbcp", "pbfm.qcgn", "pbfm.bdlm", "pbfm.mrfm" }, Batches(some));
		}

		[Fact]
		public void J1_15_ConnectionTest_LogsACleanBatchForEachCoreFeatureItsFlagsSwitchOn()
		{
			var features = new GridOptions();
			foreach (var flag in typeof(GridOptions).GetFields())
				flag.SetValue(features, true);
			var options = new BenchmarkOptions { ghpp = 1, CoreFeatures = features };
			string off = ScreenApp.Log(() => new ConnectionTest(options, Host()).Prepare());
			options.ChecksEnabled = true;
			string all = ScreenApp.Log(() => new ConnectionTest(options, Host()).Prepare());
			options.CoreFeatures.HighlightEnabled = options.CoreFeatures.RhdmEnabled = false;
			string some = ScreenApp.Log(() => new ConnectionTest(options, Host()).Prepare());

			Assert.Equal("", off);
			var keys = "clh hgh npnp npgp cmgp fpfp nlcp gbrp flqn pppn cqhn qcrn bbbn hfqm nrqm lmmm hchm bpdm pgdm rhdm nfnn fmmn".Split(' ').Select(key => "lmmn." + key);
			Assert.Equal(keys, Batches(all));
			Assert.Equal(keys.Where(key => key != "lmmn.hgh" && key != "lmmn.rhdm"), Batches(some));
		}

		[Fact]
		public void J1_15_TestRunner_RunAllWithEverySwitchOnRunsEachTestInItsOrderThenRaisesFinished()
		{
			var switches = typeof(BenchmarkOptions).GetFields().Where(field => field.FieldType == typeof(bool)).ToArray();
			Assert.Equal(9, switches.Length);
			var saved = switches.Select(flag => flag.GetValue(TestRunner.DefaultOptions)).ToArray();
			var runner = new TestRunner(Host());
			bool finished = false;
			runner.Finished += (s, e) => finished = true;
			string log;
			try
			{
				foreach (FieldInfo flag in switches)
					flag.SetValue(TestRunner.DefaultOptions, true);
				log = ScreenApp.Log(() => runner.RunAll().Wait());
			}
			finally
			{
				for (int i = 0; i < switches.Length; i++)
					switches[i].SetValue(TestRunner.DefaultOptions, saved[i]);
			}

			Assert.True(finished);
			// Each test's batches, one after another, by the head of their keys (FilterTest's image batches go by "bcqm-").
			var heads = InAppTestFilterTests.Batches(log).Select(key => key.Split('.', '-')[0]).ToArray();
			var tests = heads.Where((head, i) => i == 0 || head != heads[i - 1]);
			Assert.Equal(new[] { "lmmn", "nfpp", "gnpm", "bcqm", "qgfm", "rpfm", "qcrn", "pbfm", "ndqm", "mqr" }, tests);
			Assert.EndsWith("E/DalraVel: ---ldpm cllp." + System.Environment.NewLine, log);
		}
	}
}
