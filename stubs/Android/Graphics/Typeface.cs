// Stand-in for the Android platform: Android.Graphics.Typeface; a typeface from the assets keeps its path.
using Android.Content.Res;

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public sealed class Typeface : Java.Lang.Object
    {
        Typeface(string assetPath) { AssetPath = assetPath; }

        public string AssetPath { get; }

        public static Typeface Default { get; } = new Typeface(null);

        /// <summary>Opens the font asset; a missing one throws, as on Android.</summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            mgr.Open(path).Dispose();
            return new Typeface(path);
        }
    }
}
