// Stand-in for the Android platform: Android.Util.ComplexUnitType, the unit of a text size.
namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
    }
}
