/*
 * Eleven values, Default at 0 then Option1 to Option10 at 1 to 10.
 */
namespace DalraVel
{
    public enum Tier
    {
        Default,Option1,Option2,Option3,Option4,Option5,Option6,Option7,Option8,Option9,Option10
    }
}
