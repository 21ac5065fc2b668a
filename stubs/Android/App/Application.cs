// Stand-in for the Android platform: Android.App.Application, the process-wide context and UI loop.
using System.Threading;
using Android.Content;

namespace Android.App
{
    public class Application : Context
    {
        /// <summary>The application context; the host sets it before the launcher activity starts.</summary>
        public static Context Context { get; internal set; }

        /// <summary>Posts to the host's UI-thread loop; the host sets it before the launcher activity starts.</summary>
        public static SynchronizationContext SynchronizationContext { get; internal set; }

        /// <summary>Called by the host to install its application context and UI loop, and the app's documents folder.</summary>
        public static void Install(Context context, SynchronizationContext uiLoop)
        {
            // The app's documents folder exists, as Android gives one to every app.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "Documents"));
            Context = context;
            SynchronizationContext = uiLoop;
        }

        /// <summary>Runs the action on the UI loop after the delay; without a UI loop it never runs.</summary>
        internal static void PostDelayed(System.Action action, int delayMs)
        {
            var loop = SynchronizationContext;
            if (loop == null) return;
            System.Threading.Tasks.Task.Delay(delayMs).ContinueWith(_ => loop.Post(state => action(), null));
        }
    }
}
