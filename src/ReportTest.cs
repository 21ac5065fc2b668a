/*
 * Runs data check suites from Prepare when DataChecksEnabled is set, each also gated by its own
 * DataFeatures flag. Each suite replaces the shared Context with a new ResultLog, repeats its body
 * Version times, then completes the log and flushes messages.
 */
namespace DalraVel
{
	/// <summary>
	/// The android cs classes.
	/// </summary>
	public class ReportTest : TestCaseBase
	{
		public ReportTest(BenchmarkOptions options, HostContext host)
		: base(options, host)
		{}

		/// <summary>
		/// Asynchronous initilization
		/// Place here all tests that should be run ASYNCHRONOUS
		/// </summary>
		/// <returns>Task</returns>
		public override async System.Threading.Tasks.Task RunAsync()
		{
			await System.Threading.Tasks.Task.FromResult(true);
		}


		/// <summary>
		/// Synchronous initilization
		/// Place here all tests that should be run SYNCHRONOUS
		/// </summary>
		public override void Prepare()
		{
			if (Options.DataChecksEnabled)
			{
				RunBmrTests();
				RunMqbpTests();
				RunMfpmTests();
				RunLmmmTests();
			}
		}

		private void RunBmrTests()
		{
			if (Options.DataFeatures.BmrEnabled)
			{
				Context = new ResultLog("ndqm.bmr", Version);
				
				for (int j = 0; j < Version; j++)
				{
					// Reads five properties of a fresh ChannelSettings and discards them, so only
					// a getter that throws would show up.
					var settings = new ChannelSettings();

					var tmp = settings.IsCollapsible;

					var tmp3 = settings.IsHidden;

					var tmp4 = settings.IsReadOnly;

					var tmp5 = settings.HasShadow;

					var tmp6 = settings.Items;
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunMqbpTests()
		{
			if (Options.DataFeatures.MqbpEnabled)
			{
				// The loop has no body, so this suite only opens and completes its log.
				Context = new ResultLog("ndqm.mqbp", Version);

				for (int j = 0; j < Version; j++)
				{
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunMfpmTests()
		{
			if (Options.DataFeatures.MfpmEnabled)
			{
				Context = new ResultLog("ndqm.mfpm", Version);

				for (int j = 0; j < Version; j++)
				{
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunLmmmTests()
		{
			// This suite is gated by LmmmDataEnabled and logs under its own label, separate from
			// the suite of the same name in ConnectionTest.
			if (Options.DataFeatures.LmmmDataEnabled)
			{
				Context = new ResultLog("ndqm.lmmm", Version);

				for (int j = 0; j < Version; j++)
				{
				}
				Context.Complete();
				FlushMessages();
			}
		}

	}
  } // namespace DalraVel
