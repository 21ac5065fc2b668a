using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// A screen's presenter (LayoutHost.mpfm), as its rules and its host drive it.
	/// </summary>
	public interface ILifecycleComponent
	{
		void SetDirty(bool dirty);
		void Activate();
		void Enable(bool value);
		void Disable(bool value);
		void SetState(Visibility state);
		void Restore();
		void Refresh();
		void Tick();
		void SetPaused(bool paused);
		Task ExecuteAsync(NumericValue value);
		Task ExecuteAndWaitAsync(NumericValue value);
		void OnEvent(ComboItem item, EventInfo eventInfo);
		void OnStop(EventInfo eventInfo);
	}
}
