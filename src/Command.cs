/*
 * Fifteen values, Default at 0 then Option1 through Option14 at 1 to 14.
 */
namespace DalraVel
{
    public enum Command{

        Default,Option1,Option2,Option3,Option4,Option5,Option6,Option7,Option8,Option9,Option10,Option11,Option12,Option13,Option14
    }
}
