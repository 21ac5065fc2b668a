using System;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// The results screen's presenter (IAccountBroker), a do-nothing one like its siblings
	/// (OrderController, SessionHandler, PlaybackSession).
	/// </summary>
	public class AccountBroker : IAccountBroker, ILifecycleComponent, IEventSource, IDisposable
	{
		public void Restore()
		{
		}

		public void Pause4()
		{
		}

		public void Clear()
		{
		}

		public void Rebalance()
		{
		}

		public void Resume2()
		{
		}

		public void Enable()
		{
		}

		public void Start3()
		{
		}

		public void Stop2()
		{
		}

		public void Validate2()
		{
		}

		public void Subscribe(string key)
		{
		}

		public void Unsubscribe(string key)
		{
		}

		public void Remove(string key)
		{
		}

		public void SetDirty(bool dirty)
		{
		}

		public void Activate()
		{
		}

		public void Enable(bool value)
		{
		}

		public void Disable(bool value)
		{
		}

		public void SetState(Visibility state)
		{
		}

		public void Refresh()
		{
		}

		public void Tick()
		{
		}

		public void SetPaused(bool paused)
		{
		}

		public Task ExecuteAsync(NumericValue value)
		{
			return Task.FromResult(true);
		}

		public Task ExecuteAndWaitAsync(NumericValue value)
		{
			return Task.FromResult(true);
		}

		public void OnEvent(ComboItem item, EventInfo eventInfo)
		{
		}

		public void OnStop(EventInfo eventInfo)
		{
		}

		public void Commit(ChangeBatch<ListItem> batch)
		{
		}

		public void Dispose()
		{
		}
	}
}
