// Stand-in for the Android platform: Android.OS.Bundle, the saved state handed to OnCreate.
namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}
