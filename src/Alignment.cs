/*
 * Names four alignment values, Start through End, numbered 0 to 3 in declared order.
 */
namespace DalraVel
{
    public enum Alignment
    {
        Start,Center,Stretch,End
    }
}
