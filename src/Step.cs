/*
 * Nine values, Option0 through Option8, numbered 0 to 8; IShape's step methods take them.
 */
namespace DalraVel
{
    public enum Step
    {
        Option0,Option1,Option2,Option3,Option4,Option5,Option6,Option7,Option8
    }
}
