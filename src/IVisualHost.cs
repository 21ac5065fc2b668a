using System;

namespace DalraVel
{
	/// <summary>
	/// The view of a resizable editor (EditorWrapper).
	/// </summary>
	public interface IVisualHost : IDisposable
	{
		event EventHandler<EventArgs> Loaded;
		event EventHandler<EventArgs> Unloaded;
		event EventHandler<EventArgs> Changed;
		void Attach(EditorWrapper wrapper);
		void Start();
		void Clear();
		void SetFlags(bool first, bool second);
		void SetMode(bool enabled);
	}
}
