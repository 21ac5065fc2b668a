// Stand-in for the Android platform: Android.Widget.ProgressBar keeps its mode and its spinner drawable.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }

        public bool Indeterminate { get; set; }

        public Drawable IndeterminateDrawable { get; set; } = new Drawable();
    }
}
