using System;

namespace DalraVel
{
	/// <summary>
	/// The view of a menu (MenuBinding), which also takes its batches.
	/// </summary>
	public interface ISessionView : IEventSource
	{
		event EventHandler<EventArgs> Opened;
		void Attach(MenuBinding binding);
		void Refresh();
		void Minimize();
		void Show();
		void Hide();
		void Focus();
	}
}
