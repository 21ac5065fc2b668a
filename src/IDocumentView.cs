/*
 * Extends IControlSurface with five events and getter-only access to a Measurement panel, ItemBase
 * content and a LayoutFrame; only Changed carries its own argument type, NameEventArgs.
 */
namespace DalraVel
{
    public interface IDocumentView:IControlSurface
    {
        event System.EventHandler<System.EventArgs> Opened;
        event System.EventHandler<System.EventArgs> Closed;
        event System.EventHandler<System.EventArgs> Saved;
        event System.EventHandler<System.EventArgs> Reloaded;
        event System.EventHandler<NameEventArgs> Changed;
        Measurement Panel { get; }
        ItemBase Content { get; }
        LayoutFrame Layout { get; }
     
    }
}
