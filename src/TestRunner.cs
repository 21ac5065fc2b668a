/*
 * Runs a fixed sequence of test objects against one shared host and the static DefaultOptions,
 * then reports completion. RunAll constructs all nine test objects first, then drives them in a
 * set order: one Prepare call, four awaited RunAsync calls, then four more Prepare calls. Each
 * awaited call finishes before the next starts, so no two steps overlap. After the last step a
 * line is logged and Finished is raised for any subscribers.
 */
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
        /// The host passed to the constructor; every test built in RunAll is given this same
        /// reference.
        /// </summary>
        HostContext host;

        /// <summary>
        /// constructor.
        /// </summary>
        public TestRunner(HostContext host)
        {
            // There is no null check, so a null host is stored as is and then handed to each test.
            this.host = host;
        }

        /// <summary>
        /// Runs all tests in sequence.
        /// </summary>
        public async Task RunAll()
        {
            // All tests are constructed before any of them runs, so any work their constructors do
            // happens up front, in this order. Each receives DefaultOptions, whose switches are
            // all set by the static initializer below.
            ConnectionTest connectionTest = new ConnectionTest(DefaultOptions, this.host);
            RenderBenchmark renderBenchmark = new RenderBenchmark(DefaultOptions, this.host);
            FilterTest filterTest = new FilterTest(DefaultOptions, this.host);
            SearchTest searchTest = new SearchTest(DefaultOptions, this.host);
            ExportTest exportTest = new ExportTest(DefaultOptions, this.host);

            ChartTest chartTest = new ChartTest(DefaultOptions, this.host);

            GridTest gridTest = new GridTest(DefaultOptions, this.host);

            ReportTest reportTest = new ReportTest(DefaultOptions, this.host);

            SummaryTest summaryTest = new SummaryTest(DefaultOptions, this.host);

            // Only Prepare is called on this test. It returns synchronously before the awaited
            // steps begin.
            connectionTest.Prepare();
            // Awaiting each RunAsync in turn keeps these four steps sequential. If one throws, the
            // later steps, the log line and the Finished event are all skipped, and the exception
            // reaches the caller of RunAll.
            await renderBenchmark.RunAsync();
            await filterTest.RunAsync();
            await searchTest.RunAsync();
            await exportTest.RunAsync();

            // These four are only prepared, not run. Each Prepare is synchronous, so they execute
            // one after another in exactly this order.
            chartTest.Prepare();
            gridTest.Prepare();
            reportTest.Prepare();
            summaryTest.Prepare();
            // Reached only once every earlier step has completed without throwing.
            ConsoleLogger.gbdm("---ldpm cllp.");
            // An event with no subscribers is null, so invoking it without this check would throw
            // a NullReferenceException.
            if (this.Finished != null)
            {
                // Subscribers get this runner as sender and a new EventArgs that carries no data.
                this.Finished(this, new EventArgs());
            }
        }

        /// <summary>
        /// Default test options.
        /// </summary>
        public static BenchmarkOptions DefaultOptions = new BenchmarkOptions()
        {
            ghpp = 1,

            ChecksEnabled = false,

            CoreFeatures = new GridOptions()
            {
                CameraEnabled = true,
                HighlightEnabled = true,
                NpnpEnabled = true,
                NpgpEnabled = true,
                CmgpEnabled = true,
                FpfpEnabled = true,
                NlcpEnabled = true,
                GbrpEnabled = true,
                FlqnEnabled = true,
                PppnEnabled = true,
                NfnnEnabled = true,
                FmmnEnabled = true,
                CqhnEnabled = true,
                QcrnEnabled = true,
                BbbnEnabled = true,
                HfqmEnabled = true,
                NrqmEnabled = true,
                LmmmEnabled = true,
                HchmEnabled = true,
                BpdmEnabled = true,
                PgdmEnabled = true,
                RhdmEnabled = true,
            },

            AllTestSwitch = false,
            Switches = new ChartOptions()
            {
                ContentRenderer = true,
                ResourceSlot = true,
                ScenePresenter = true,
                Geometry = true,
                Baseline = true,
                SceneRenderer = true,
                SurfaceTarget = true,
                StateBlock = true,
                Elements = true,
                Resources = true,
                Textures = true,
                ShapeRenderer = true,
                Fonts = true,
                Displays = true,
            },
            RunAll = false,
            Enabled = new FilterOptions()
            {
                ViewHost = false,
                BorderedFrame2 = false,
                ContainerFrame = false,
                ImageCell = true,
                LinearPanel2 = false,
                BusyIndicator = false,
                BorderedFrame = false,
                ContentHost = false,
                ScrollPanel = false,
                LinearPanel = false,
                ShadowedTextLabel = false,
                TextInputField = false,
                TimerNotifier = false,
                VideoPlayer = false,
                BrowserView = false,
                ViewUtils = false
            },
            DataChecksEnabled = false,
            DataFeatures = new PrintOptions()
            {
                BmrEnabled = true,
                MqbpEnabled = true,
                MfpmEnabled = true,
                LmmmDataEnabled = true
            },
            RunControlTests = false,
            Controls = new SortOptions()
            {
                CardView = true,
                ChartSeriesGroup = true,
                SlidePanel = true,
                SlideCarousel = true,
                ScaledChartView = true,
                ElementCollection = true,
                RangeSlider = true,
                SingleSlider = true,
                HelpPanel = true,
                ContentRenderer = true,
                TextLabel = true,
                Utilities = true
            },
            RunExportTests = false,
            Export = new ExportOptions()
            {
                Resources = true,
                LocationView = true,
                PointPicker = true,
                Timeline = true,
                Geometry = true,
                Splash = true,
                Panels = true,
                Fonts = true,
            },
            RunChartTests = false,
            Chart = new LayoutOptions2()
            {
                Elements = true,
                Lines = true,
                Images = true,
                Texts = true,
                Paths = true,
            },
            RunBuilderTests = false,
            Builders = new ColumnOptions()
            {
                Shapes = true,
                Clips = true,
                Effects = true,
                Scenes = true,
                Gradients = true,
                Transforms = true,
            },
            SummaryEnabled = true,

            Summary = new ViewOptions2()
            {
                TypeMapCreation = false,
                ProbeCreation = false,
                ViewCreation = false,
                TestCreation = false,
                EmptyLoop = false,
                SceneRendering = true,
            },
        };
    }
}
