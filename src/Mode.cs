/*
 * Four values with Default at 0, which default(Mode) returns.
 */
namespace DalraVel
{
    public enum Mode
    {
        Default,Option1,Option2,Option3
    }
}
