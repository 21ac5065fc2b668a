// Stand-in for the Android host: creates the [Activity(MainLauncher = true)] class, calls its OnCreate and
// runs the UI loop until the activity calls Finish() or the time limit (seconds, first argument) passes.
// Exits 0, or 1 when an exception escaped.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

namespace AndroidHost
{
    public static class Program
    {
        sealed class HostApplication : Application { }

        public static int Main(string[] args)
        {
            double seconds = args.Length > 0 ? double.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 600;
            return Run(typeof(DalraVel.MainActivity).Assembly, TimeSpan.FromSeconds(seconds), out _);
        }

        /// <summary>Starts the launcher activity of <paramref name="app"/> and runs it; returns the exit code.</summary>
        public static int Run(Assembly app, TimeSpan limit, out Activity activity)
        {
            activity = null;
            var loop = new UiLoop();
            Application.Install(new HostApplication(), loop);
            try
            {
                var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                var started = activity = (Activity)Activator.CreateInstance(launcher);
                bool finished = false;
                started.Finished += (s, e) => finished = true;
                loop.Post(_ => started.PerformCreate(null), null);
                loop.Run(() => finished, DateTime.UtcNow + limit);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return 1;
            }
        }
    }
}
