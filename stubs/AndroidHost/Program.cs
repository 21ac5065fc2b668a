// Stand-in for the Android host: creates the [Activity(MainLauncher = true)] class, calls its OnCreate and
// runs the UI loop until the activity calls Finish() or the time limit (seconds, first argument) passes.
// It also plays the device's user, who taps the screen once when the activity has been created.
// Exits 0, or 1 when an exception escaped.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;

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
                loop.Post(_ => Tap(started), null);
                loop.Run(() => finished, DateTime.UtcNow + limit);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return 1;
            }
        }

        /// <summary>
        /// The user's tap: on the middle of the view on top of the activity's content (the one it added last). As on
        /// Android, the down goes to the deepest visible view under the finger that takes it, else to its parents in
        /// turn, and the up to the view that took the down.
        /// </summary>
        static void Tap(Activity activity)
        {
            var content = activity.ContentView as ViewGroup;
            View top = content?.GetChildAt(content.ChildCount - 1);
            if (top == null) return;
            float x = top.GetX() + top.Width / 2f, y = top.GetY() + top.Height / 2f;
            long time = Environment.TickCount64;
            View target = Press(content, x, y, MotionEvent.Obtain(time, time, MotionEventActions.Down, x, y, 0));
            target?.DispatchTouchEvent(MotionEvent.Obtain(time, time + 50, MotionEventActions.Up, x, y, 0));
        }

        static View Press(View view, float x, float y, MotionEvent down)
        {
            if (view.Visibility != ViewStates.Visible) return null;
            if (view is ViewGroup group)
                for (int i = group.ChildCount - 1; i >= 0; i--)
                {
                    View child = group.GetChildAt(i);
                    float childX = x - child.GetX(), childY = y - child.GetY();
                    bool under = childX >= 0 && childY >= 0 && childX < child.Width && childY < child.Height;
                    View target = under ? Press(child, childX, childY, down) : null;
                    if (target != null) return target;
                }
            return view.DispatchTouchEvent(down) ? view : null;
        }
    }
}
