/*
 * Ten values: Default at 0, then Option1 to Option9 at 1 to 9.
 */
namespace DalraVel
{
    public enum Sequence
    {
        Default,Option1,Option2,Option3,Option4,Option5,Option6,Option7,Option8,Option9
    }
}
