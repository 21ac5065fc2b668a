/*
 * Three values, Default at 0 then Option1 and Option2.
 */
namespace DalraVel
{
    public enum Phase
    {
        Default,Option1,Option2
    }
}
