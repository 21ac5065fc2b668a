// Stand-in for the Android platform: Android.Widget.LinearLayout stacks its children along its orientation.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;
    }
}
