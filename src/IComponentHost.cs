using System;

namespace DalraVel
{
	/// <summary>
	/// The view of a source controller (SyncControllerBase).
	/// </summary>
	public interface IComponentHost : IDisposable
	{
		void Attach(SyncControllerBase controller);
		void SetFocusable(bool focusable);
		void SetMode(ChangeInfo change, bool animate);
		void Measure();
		void Load();
		void Detach();
		void SetOpacity(double opacity);
	}
}
