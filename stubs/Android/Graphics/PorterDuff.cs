// Stand-in for the Android platform: Android.Graphics.PorterDuff modes and the colour filters that use them.
namespace Android.Graphics
{
    public sealed class PorterDuff
    {
        public enum Mode
        {
            Multiply = 13,
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { Color = color; Mode = mode; }

        public Color Color { get; }
        public PorterDuff.Mode Mode { get; }
    }
}
