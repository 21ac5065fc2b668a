/*
 * Declares a single parameterless Reload method that returns nothing.
 */
namespace DalraVel
{
    public interface IRefreshable
    {
        void Reload();
    }
}
