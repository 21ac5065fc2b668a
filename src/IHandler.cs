/*
 * Single entry point taking a UniqueList of EntityBase items to handle.
 */
namespace DalraVel
{
    public interface IHandler 
    {
        void Handle(UniqueList<EntityBase> items);

    }

}
