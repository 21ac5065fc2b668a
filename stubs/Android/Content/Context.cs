// Stand-in for the Android platform: Android.Content.Context.
namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
    }
}
