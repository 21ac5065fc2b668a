/*
 * Disposable surface with zoom, refresh, undo, redo, copy, focus, blur and close calls, plus
 * attaching or detaching a ThemeSnapshot with animate and persist flags.
 */
namespace DalraVel
{
    public interface IControlSurface:System.IDisposable
    {
        void SetZoom(double zoom);
        double Zoom { get; }
        void Refresh();
        void Undo();
        void Redo();
        void Copy();
        void Attach(ThemeSnapshot snapshot, bool animate, bool persist);
        void Detach(ThemeSnapshot snapshot, bool animate, bool persist);
       void Focus();
        void Blur();
        void Close();
    }
}
