/*
 * Five values; Default is 0, so default(Category) yields Default.
 */
namespace DalraVel
{
    public enum Category
    {
        Default,Option1,Option2,Option3,Option4
    }
}
