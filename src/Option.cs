/*
 * Three values, Default at 0 and Option1, Option2 at 1 and 2.
 */
namespace DalraVel
{
    public enum Option
    {
        Default,Option1,Option2
    }
}
