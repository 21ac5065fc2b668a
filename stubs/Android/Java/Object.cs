// Stand-in for the Android platform: Java.Lang.Object, the base of every platform object.
namespace Java.Lang
{
    public class Object
    {
    }
}
