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
			// 001: the scene screen (SessionController is ScreenBase's screen) on a scene with its heads-up display.
			var scene = new SceneDescription();
			ScreenBase screen = new SessionController();
			screen.Initialize(new RenderWrapper(new SceneRenderer(this), scene, null) { bcpn = new RenderWrapper.Part<Hud> { mpfm = new Hud(scene, this) } });
			Root.AddView(((HybridViewBase)screen.Group).View);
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
	}
}
