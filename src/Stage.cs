/*
 * Twelve values: Default at 0, then Option1 through Option11 at 1 to 11.
 */
namespace DalraVel
{
    public enum Stage
    {
        Default,Option1,Option2,Option3,Option4,Option5,Option6,Option7,Option8,Option9,Option10,Option11
    }
}
