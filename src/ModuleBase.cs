using System;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// A module that plays a scene in a frame: once started, a timer calls ProcessTick every TickInterval
	/// milliseconds on the UI thread until it is stopped. Subclasses handle the input of the controls.
	/// </summary>
	public abstract class ModuleBase : IDisposable
	{
		public RenderWrapper Host { get; private set; }
		public ContainerFrame Frame { get; private set; }
		public ModuleSession Session = new ModuleSession();
		public double ScrollOverlap;
		public double TickInterval = 1000;
		public EventLog Subscriptions = new EventLog();
		public bool IsErrorVisible { get; private set; }
		public bool IsRetryVisible { get; private set; }
		public bool IsMenuVisible { get; private set; }
		public bool IsActive { get; private set; }
		public bool IsSuspended { get; private set; }

		public event EventHandler<EventArgs> Published;

		private TimerNotifier timer;

		public virtual void Initialize(RenderWrapper wrapper)
		{
			Host = wrapper;
			Frame = wrapper.Frame;
			wrapper.Module = this;
		}

		protected virtual void ResetView() { }
		protected virtual Task ProcessTick() { return Task.CompletedTask; }
		public virtual Task BeginAction(ISurfaceOptions options) { return Task.CompletedTask; }
		public virtual void EndAction(ISurfaceOptions options) { }
		public virtual Task HandleStart(ArcOptions args) { return Task.CompletedTask; }
		public virtual Task HandleInput(ArcOptions args) { return Task.CompletedTask; }
		public virtual void HandlePointerDown(ChangedEventArgs args) { }
		public virtual void HandlePointerMove(ChangedEventArgs args) { }
		public virtual void HandlePointerUp(ChangedEventArgs args) { }
		public virtual void HandleDrag(ChangedEventArgs args) { }
		public virtual void HandleDrop(ChangedEventArgs args) { }
		public virtual void HandleWheel(ChangedEventArgs args) { }
		public virtual void HandleGesture(ActionNode node, ChangedEventArgs args) { }
		public virtual void UpdateBounds() { }
		public virtual void Activate() { ActivateCore(); }
		public virtual void Suspend() { SuspendCore(); }
		public virtual void Resume() { ResumeCore(); }
		public virtual void StartPlayback() { StartCore(); }
		public virtual void StopPlayback() { StopCore(); }
		public virtual void OnTick() { }
		public virtual Task WaitForReady() { return Task.CompletedTask; }
		public virtual void OnBufferEmpty() { }

		protected void ActivateCore() { IsActive = true; }
		protected void SuspendCore() { IsSuspended = true; if (timer != null) timer.Stop(); }
		protected void ResumeCore() { IsSuspended = false; if (timer != null && Session.IsRunning) timer.Start(TickInterval); }

		/// <summary>
		/// Sets the session running and ticks it.
		/// </summary>
		protected void StartCore()
		{
			Session.IsRunning = true;
			if (timer == null)
			{
				timer = new TimerNotifier();
				timer.Ticked += OnTimerTicked;
			}
			timer.Start(TickInterval);
		}

		protected void StopCore()
		{
			Session.IsRunning = false;
			if (timer != null)
				timer.Stop();
		}

		private async void OnTimerTicked(object sender, EventArgs e)
		{
			OnTick();
			await ProcessTick();
		}

		protected void SetErrorVisible(bool visible) { IsErrorVisible = visible; }
		protected void SetRetryVisible(bool visible) { IsRetryVisible = visible; }
		protected void ToggleMenu() { IsMenuVisible = !IsMenuVisible; }

		protected void PublishChanges(ChangeBatch<IDirtyState> batch)
		{
			if (Published != null)
				Published(batch, EventArgs.Empty);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && timer != null)
			{
				timer.Ticked -= OnTimerTicked;
				timer.Dispose();
				timer = null;
			}
		}
	}
}
