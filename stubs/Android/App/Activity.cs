// Stand-in for the Android platform: Android.App.Activity and its [Activity] attribute.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        /// <summary>The view set by SetContentView.</summary>
        public View ContentView { get; private set; }

        public bool IsFinishing { get; private set; }

        /// <summary>Raised once when Finish is called; the host ends its loop on it.</summary>
        public event EventHandler Finished;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        /// <summary>Called by the host, as the runtime calls OnCreate.</summary>
        public void PerformCreate(Bundle savedInstanceState) { OnCreate(savedInstanceState); }

        public void SetContentView(View view) { ContentView = view; }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Finished?.Invoke(this, EventArgs.Empty);
        }
    }
}
