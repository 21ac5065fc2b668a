using System;

namespace DalraVel
{
	/// <summary>
	/// A row that shows a document item: its item and context, the selection of its editor, and its events
	/// (icon tapped, row tapped, editing begun, editing cancelled, name changed).
	/// </summary>
	public interface IPaneContent
	{
		event EventHandler<EventArgs> SurfaceRefreshed;
		event EventHandler<EventArgs> Activated;
		event EventHandler<EventArgs> Split2;
		event EventHandler<EventArgs> Merged;
		event EventHandler<TooltipEventArgs> PathChanged;
		IDocumentItem Item { get; }
		IDocumentContext Context { get; }
		Bounds SelectedItem { get; }
	}
}
