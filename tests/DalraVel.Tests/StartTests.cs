using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The stand-in platform keeps process-wide state (the application context and UI loop): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalraVel.Tests
{
	public class StartTests
	{
		/// <summary>Starts the launcher activity through the host, as `dotnet run --project stubs/AndroidHost` does.</summary>
		public static (int code, string log, Android.App.Activity activity) Start(double seconds = 60)
		{
			var saved = Console.Out;
			var log = new StringWriter();
			Console.SetOut(log);
			try
			{
				int code = AndroidHost.Program.Run(typeof(MainActivity).Assembly, TimeSpan.FromSeconds(seconds), out var activity);
				return (code, log.ToString(), activity);
			}
			finally { Console.SetOut(saved); }
		}

		[Fact]
		public void J0_Start_ShowsTheSplashThenRunsTheInAppTestsOnItsHostAndFinishes()
		{
			var watch = System.Diagnostics.Stopwatch.StartNew();
			var (code, log, activity) = Start();
			var app = (MainActivity)activity;
			Assert.Equal(0, code);
			Assert.IsType<Android.Widget.FrameLayout>(activity.ContentView);
			Assert.Same(app, app.Host.Activity);
			Assert.Same(app.Host.Root.View, app.Root.GetChildAt(app.Root.ChildCount - 1));
			// The splash, tapped at once, reached its final tick 2 s later: that tick hid and removed its logo, then its
			// stage left the page and the run began.
			Assert.Equal(SplashState.Waiting, app.Splash.State);
			Assert.Empty(app.Splash.Stage.Children);
			Assert.Empty(app.Host.Root.Children);
			Assert.True(watch.ElapsedMilliseconds >= 2000);
			var lines = log.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Select(line => Regex.Replace(line, @"\d+ ms$", "N ms"));
			Assert.Equal(new[]
			{
				"I/DalraVel: started",
				"E/DalraVel: mqr.bpdm x1: N ms",
				"E/DalraVel: " + "".PadLeft(21) + "hgln nbgp qdg.",
				"E/DalraVel: ---ldpm cllp.",
			}, lines);
			Assert.True(activity.IsFinishing);
		}
	}
}
