using System;
using System.Threading.Tasks;

namespace DalraVel
{
    /// <summary>
    /// Android Test Launcher.
    /// </summary>
    public class TestRunner
    {
        /// <summary>
        /// tests run handler.
        /// </summary>
        public event EventHandler<EventArgs> Finished;
        /// <summary>
        /// This host is handed unchanged to every test that RunAll constructs.
        /// </summary>
        HostContext host;

        /// <summary>
        /// constructor.
        /// </summary>
        public TestRunner(HostContext host)
        {
            this.host = host;
        }

        /// <summary>
        /// Runs all tests in sequence.
        /// </summary>
        public async Task RunAll()
        {
            // Every test receives the same shared static DefaultOptions instance, so a change made
            // to it by one test is seen by all the tests built after it.
            ConnectionTest connectionTest = new ConnectionTest(DefaultOptions, this.host);
            RenderBenchmark renderBenchmark = new RenderBenchmark(DefaultOptions, this.host);
            FilterTest filterTest = new FilterTest(DefaultOptions, this.host);
            SearchTest searchTest = new SearchTest(DefaultOptions, this.host);
            ExportTest exportTest = new ExportTest(DefaultOptions, this.host);

            ChartTest chartTest = new ChartTest(DefaultOptions, this.host);

            GridTest gridTest = new GridTest(DefaultOptions, this.host);

            ReportTest reportTest = new ReportTest(DefaultOptions, this.host);

            SummaryTest summaryTest = new SummaryTest(DefaultOptions, this.host);

            // The connection test only runs Prepare and is not awaited, so it finishes before the
            // first awaited test begins.
            connectionTest.Prepare();
            // These four tests are awaited one after another, so each finishes before the next
            // starts and they never overlap on the same host.
            await renderBenchmark.RunAsync();
            await filterTest.RunAsync();
            await searchTest.RunAsync();
            await exportTest.RunAsync();

            // These four tests run only Prepare and are never awaited through RunAsync. They begin
            // only after every awaited test above has completed.
            chartTest.Prepare();
            gridTest.Prepare();
            reportTest.Prepare();
            summaryTest.Prepare();
            // This log line comes after every call in the sequence has returned, but anything the
            // Prepare-only tests start on their own may still be running.
            ConsoleLogger.gbdm("---ldpm cllp.");
            // The null check is needed because the Finished event may have no subscribers, and
            // raising it without a check would throw.
            if (this.Finished != null)
            {
                this.Finished(this, new EventArgs());
            }
        }

        /// <summary>
        /// Default test options.
        /// </summary>
        public static BenchmarkOptions DefaultOptions = new BenchmarkOptions()
        {
            ghpp = 1,

            dgmm = false,

            lmmn = new GridOptions()
            {
                clh = true,
                hgh = true,
                npnp = true,
                npgp = true,
                cmgp = true,
                fpfp = true,
                nlcp = true,
                gbrp = true,
                flqn = true,
                pppn = true,
                nfnn = true,
                fmmn = true,
                cqhn = true,
                qcrn = true,
                bbbn = true,
                hfqm = true,
                nrqm = true,
                lmmm = true,
                hchm = true,
                bpdm = true,
                pgdm = true,
                rhdm = true,
            },

            rmmm = false,
            nfpp = new ChartOptions()
            {
                nfpp = true,
                npnp = true,
                cmgp = true,
                fpfp = true,
                gbrp = true,
                pppn = true,
                cngn = true,
                lmcn = true,
                qcrn = true,
                bqqm = true,
                mpfm = true,
                bpdm = true,
                pgdm = true,
                rhdm = true,
            },
            bdmm = false,
            gnpm = new FilterOptions()
            {
                nhqm = false,
                fhqm = false,
                chqm = false,
                bcqm = true,
                grqm = false,
                hbqm = false,
                fbqm = false,
                cbqm = false,
                qqpm = false,
                cqpm = false,
                hppm = false,
                fppm = false,
                rppm = false,
                lnpm = false,
                cnpm = false,
                dnfm = false
            },
            cfmm = false,
            ndqm = new PrintOptions()
            {
                bmr = true,
                mqbp = true,
                mfpm = true,
                lmmm = true
            },
            lrmm = false,
            qgfm = new SortOptions()
            {
                gqqm = true,
                dqqm = true,
                hpqm = true,
                fpqm = true,
                rpqm = true,
                pnqm = true,
                fmqm = true,
                plqm = true,
                mlqm = true,
                rlqm = true,
                hqpm = true,
                cnfm = true
            },
            prmm = false,
            rpfm = new ExportOptions()
            {
                npnp = true,
                fhmp = true,
                qrlp = true,
                cmgp = true,
                fpfp = true,
                pbfp = true,
                pppn = true,
                pgdm = true,
            },
            lhmm = false,
            qcrn = new LayoutOptions()
            {
                qcrn = true,
                gqh = true,
                hbnn = true,
                cbnm = true,
                pmmm = true,
            },
            hrmm = false,
            pbfm = new ColumnOptions()
            {
                gcgp = true,
                gbcp = true,
                phnn = true,
                qcgn = true,
                bdlm = true,
                mrfm = true,
            },
            dmmm = true,

            mqr = new ViewOptions2()
            {
                lmcn = false,
                mfpm = false,
                fnnm = false,
                lmmm = false,
                gflm = false,
                bpdm = true,
            },
        };
    }
}
