using Android.App;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace DalraVel
{
	/// <summary>
	/// The start: sets a root layout as the content view and sets the program's parts going.
	/// </summary>
	[Activity(Label = "DalraVel", MainLauncher = true)]
	public class MainActivity : Activity
	{
		public FrameLayout Root { get; private set; }

		// 002: the runtime session (its screens registered with it) and the main menu's command handler.
		public RuntimeSession Session { get; private set; }
		public ActionDispatcher Menu { get; private set; }

		// 001: the scene screen and the parts it is given (its scene, page panels, controls and corner tiles).
		public ScreenBase Screen { get; private set; }
		public RenderWrapper Scene { get; private set; }

		// 001: the in-app tests' host (this activity, and a root frame on the content view as the page) and the splash shown on it.
		public HostContext Host { get; private set; }
		public SplashScreen Splash { get; private set; }

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Root = new FrameLayout(this);
			SetContentView(Root);
			SessionState.Start();
			// 002: the runtime session with ServiceLocator as its resolver, its screens, and the main menu.
			Session = new RuntimeSession(new ServiceLocator()) { Value = SessionState.CurrentView, Options = ElementModel.CreateOptions() };
			Screens.Open(Session);
			Menu = new ActionDispatcher(Session);
			// 001 widgets that nothing else opens: the hint overlay and the guide card.
			var hints = new HelpPanel(this);
			hints.Build();
			Root.AddView(hints.Panel.View);
			var guide = new OverlayPanel(this) { Title = ContentLoaders.Strings.Normalize("gdgm") };
			guide.Build();
			guide.Layout(new Bounds(0, 0, 320, 160));
			Root.AddView(guide.RootPanel.View);
			// 001: the chart's main view (the screen format's 640 by 480), and the menu (ChartOrderManager) on it through its ChartHost.
			var chart = new ContainerFrame(this) { DebugName = "rlqm" };
			chart.SetSize(640, 480);
			ContentLoaders.Context.MainView = chart;
			hints.SetHelpTopic(HelpTopic.pqmm);
			Root.AddView(chart.View);
			new ChartHost(this, chart);
			// 001: the scene screen (SessionController is ScreenBase's screen) on a scene of the screen format, with the parts it reads:
			// its heads-up display; its left and right page panels, whose panes are the toolbar and the panels that the type map makes,
			// each on its host (the left one also takes the design view's changes); the controls with the replay's axis pane on the
			// sample chart, placed beside the scene as PositionScene moves it on its own; and the sample chart's corner tiles.
			var scene = new SceneDescription();
			scene.Layout.Frame = new Bounds(0, 0, 640, 480);
			var map = new TypeMapFactory();
			var toolbar = ChartHost.CreatePane(Row(0), this);
			var debug = new LineElement(Row(1), this);
			((DebugPanel)map.Create<IPanel>()).Attach(debug);
			var live = new ImageWrapper(Row(2), this);
			((LivePanel)map.Create<IItemsPanel>()).Attach(live);
			var sources = new TextWrapper(Row(0), this);
			((RemotePanel)map.Create<IRemotePanel>()).Attach(sources);
			var transfers = new TransferSession(Row(1), this);
			((DownloadManager)map.Create<ITransferHandler>()).Initialize(transfers);
			var left = PagePanel(0, toolbar, debug, live);
			var replay = new DataPlotPresenter();
			replay.Attach(new GeometryWrapper(ContentLoaders.SampleChart, (PaneView)ChartHost.CreatePane(new ElementSource(), this).Item, this));
			replay.ResetScale();
			Scene = new RenderWrapper(new SceneRenderer(this), scene, null)
			{
				bcpn = new RenderWrapper.Part<Hud> { mpfm = new Hud(scene, this) },
				bmgp = left,
				mppn = PagePanel(320, sources, transfers),
				cbrn = left,
				nrpp = new RenderWrapper.Controls { lnfp = new RenderWrapper.ReplayPart { mpfm = replay } },
			};
			foreach (ResourceSource corner in ContentLoaders.SampleChart.Resources)
			{
				var slot = new ResourceSlot(corner, this);
				((ChartSeriesView)slot.mpfm).ApplyPlacement(scene.Layout.Frame.Size);
				Scene.fnnp.Add(slot);
			}
			Screen = new SessionController();
			Screen.Initialize(Scene);
			Screen.AttachLeftPanel();
			Screen.AttachRightPanel();
			Root.AddView(((HybridViewBase)Screen.Group).View);
			Root.AddView(((HybridViewBase)replay.SeriesObject).View);
			// 001's schedule, which nothing else opens: an outline from a page of the documents collection,
			// its children loaded when it is expanded.
			var schedule = new ScenePresenter(this);
			schedule.Model.Frame = new Bounds(0, 0, 320, 480);
			schedule.Model.Timelines.Add(new PageModel { Key = "schedule", Id = new ResponseEntry(ResourceKind.one_collection, true, null, 0), Kind = MediaKind.Loading });
			var scheduleView = new ScheduleView();
			scheduleView.Initialize(schedule);
			Root.AddView(((ContainerFrame)scheduleView.Surface).View);
			// 001: the splash (the screen format too) on the test host's page; when it has finished, the in-app test launcher runs on that host,
			// and the launcher's Finished ends the activity.
			var page = new ContainerFrame(this) { DebugName = "rlqm" };
			page.SetBounds(0, 0, 640, 480);
			Root.AddView(page.View);
			Host = new HostContext { Activity = this, Root = page };
			Splash = new SplashScreen(this, new Size(640, 480));
			page.AddChild(Splash.Stage);
			Splash.Finished += async (sender, e) =>
			{
				page.RemoveChild(Splash.Stage);
				Splash.Dispose();
				var runner = new TestRunner(Host);
				runner.Finished += (s, args) => Finish();
				await runner.RunAll();
			};
			Log.Info("DalraVel", "started");
		}

		/// <summary>
		/// A page panel of the scene screen at x, on a renderer of its own, whose panes are the elements given.
		/// </summary>
		private RenderWrapper.Part<PageCachePanel> PagePanel(double x, params ElementWrapper[] panes)
		{
			var renderer = new SceneRenderer(this);
			renderer.Settings.Frame.Location = new Point(x, 0);
			renderer.Settings.BaseSize = new Size(320, ContentLoaders.PanelThickness * panes.Length);
			renderer.Panes.AddRange(panes);
			var panel = new PageCachePanel();
			panel.Initialize(renderer);
			return new RenderWrapper.Part<PageCachePanel> { mpfm = panel };
		}

		/// <summary>
		/// The element of a page panel's pane: a row of the panel's width, as thick as a pane.
		/// </summary>
		private static ElementSource Row(int row)
		{
			return new ElementSource { Bounds = new Bounds(0, row * ContentLoaders.PanelThickness, 320, ContentLoaders.PanelThickness) };
		}
	}
}
