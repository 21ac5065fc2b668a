// Stand-in for the Android platform: Android.Content.Context and its assets.
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        static readonly AssetManager assets = new AssetManager();

        public AssetManager Assets { get { return assets; } }
    }
}
