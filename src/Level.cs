/*
 * Four values numbered 0 to 3; Option0 is the default value.
 */
namespace DalraVel
{
    public enum Level
    {
        Option0,Option1,Option2,Option3
    }
}
