/*
 * Three values numbered 0 to 2; Option0 is what default gives.
 */
namespace DalraVel
{
    public enum ChoiceKind
    {
        Option0,Option1,Option2
    }
}
