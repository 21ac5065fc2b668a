using System;
using System.IO;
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
		public void J0_Start_MainActivityRunsThroughTheHostAndFinishes()
		{
			var (code, log, activity) = Start();
			Assert.Equal(0, code);
			Assert.True(activity.IsFinishing);
			Assert.IsType<Android.Widget.FrameLayout>(activity.ContentView);
			Assert.Contains("I/DalraVel: started", log);
		}
	}
}
