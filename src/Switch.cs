/*
 * Two states, Off at 0 and On at 1; Off is the default.
 */
namespace DalraVel
{
    public enum Switch
    {
        Off, On
    }
}
