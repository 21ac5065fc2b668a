using System;

namespace DalraVel
{
	/// <summary>
	/// The options panel's view (IItemCollector), a do-nothing one like NullListView.
	/// </summary>
	public class NullItemCollector : IItemCollector, IDisposable
	{
		public void Attach(SettingsController controller)
		{
		}

		public void Attach(SyncControllerBase controller)
		{
		}

		public void Publish(ChangeBatch<ControlItem> changes)
		{
		}

		public void SetFocusable(bool focusable)
		{
		}

		public void SetMode(ChangeInfo change, bool animate)
		{
		}

		public void Measure()
		{
		}

		public void Load()
		{
		}

		public void Detach()
		{
		}

		public void SetOpacity(double opacity)
		{
		}

		public void Dispose()
		{
		}
	}
}
