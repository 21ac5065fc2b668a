/*
 * Satisfies the real-time source, lifecycle, event source, recoverable and disposable contracts
 * with members that take no action and keep no state apart from a disposed flag. Queries return
 * fixed values: null for Owner, Key, Owner2 and Payload, zero for RetryCount, Priority and
 * GetBalance, Loaded for Status, and true for both IsRunning and IsPaused. The async members await
 * an already completed task, so awaiting callers resume without delay. The public Dispose and the
 * finalizer both go through Dispose(bool). No member depends on another having been called first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalraVel
{
	public class PlaybackSession : IRealTimeSource, ILifecycleComponent, IEventSource, IRecoverable, IDisposable
	{
		/// <summary>
		/// Only field. Dispose(bool) alone reads and sets it, so members called after disposal
		/// still return normally.
		/// </summary>
		bool disposed;

		#region IRecoverable implementation

		public object Owner {
			get {
				return null;
			}
		}

		/// <summary>
		/// Stays 0 however often Retry is called, since Retry changes nothing.
		/// </summary>
		public int RetryCount {
			get {
				return 0;
			}
		}

		public void Retry ()
		{
		}

		public void Recover ()
		{
		}

		public void Reset ()
		{
		}

		#endregion

		public void Commit (ChangeBatch<ListItem> changes)
		{
		}

		public void Attach (LayoutHost host)
		{
		}

		#region ILifecycleComponent implementation

		public string Key {
			get {
				return null;
			}
		}

		/// <summary>
		/// Fixed at Loaded, whatever Start, Stop, Pause or Resume were called before.
		/// </summary>
		public ScreenKind Status {
			get {
				return ScreenKind.Loaded;
			}
		}

		public object Owner2 {
			get {
				return null;
			}
		}

		public int Priority {
			get {
				return 0;
			}
		}

		public object Payload {
			get {
				return null;
			}
		}

		public void SetEnabled (bool enabled)
		{
		}

		public void Start ()
		{
		}

		public void Stop ()
		{
		}

		public void Pause ()
		{
		}

		public void Resume ()
		{
		}

		public void ApplySpeed ()
		{
		}

		public void ProcessBatch (List<LabelItem> items)
		{
		}

		public async Task ProcessAsync (LabelItem item)
		{
			// The returned task is already complete when the method returns.
			await Task.FromResult (true);
		}

		public void Process (LabelItem item)
		{
		}

		public async Task ExecuteAsync (NumericValue value)
		{
			await Task.FromResult (true);
		}

		public async Task ExecuteAndWaitAsync (NumericValue value)
		{
			await Task.FromResult (true);
		}

		public void OnStart (EventInfo info)
		{
		}

		public void OnStop (EventInfo info)
		{
		}

		public void OnPause (EventInfo info)
		{
		}

		public void OnResume (EventInfo info)
		{
		}

		public void OnComplete (EventInfo info)
		{
		}

		public void OnError (EventInfo info)
		{
		}

		public void OnEvent (ComboItem source, EventInfo info)
		{
		}

		public void Begin ()
		{
		}

		public void Finish ()
		{
		}

		public void Refresh ()
		{
		}

		public void Reload ()
		{
		}

		public void Tick ()
		{
		}

		public async Task FlushAsync ()
		{
			await Task.FromResult (true);
		}

		public void Reset5 ()
		{
		}

		public void SetState (Visibility state)
		{
		}

		public void Activate ()
		{
		}

		public void Deactivate ()
		{
		}

		public void SetPaused (bool paused)
		{
		}

		public void Commit ()
		{
		}

		public void Apply (ScreenRect from, ScreenRect to, Visibility state, bool animate)
		{
		}

		public void SetActive (bool active)
		{
		}

		public void SetVisible (bool visible)
		{
		}

		public void Show ()
		{
		}

		public void Hide ()
		{
		}

		public void Enable (bool value)
		{
		}

		public void Disable (bool value)
		{
		}

		public void SetLocked (bool value)
		{
		}

		public void Unlock ()
		{
		}

		public void Load ()
		{
		}

		public void Unload ()
		{
		}

		public void Bind (ScreenRect rect)
		{
		}

		public void SetDirty (bool dirty)
		{
		}

		public void Save ()
		{
		}

		public void Restore ()
		{
		}

		public void SetLevel (double level)
		{
		}

		public void SetLimit (StatusCode code)
		{
		}

		public void Validate ()
		{
		}

		#endregion

		#region IRealTimeSource implementation

		public async Task SubmitAsync (ExecutionNode node, double value)
		{
			await Task.FromResult (true);
		}

		/// <summary>
		/// Returns 0 regardless of any values passed to SubmitAsync.
		/// </summary>
		public double GetBalance ()
		{
			return 0;
		}

		public async Task SetSpeedAsync (double positionInPercent)
		{
			await Task.FromResult (true);
		}

		public void Flatten ()
		{
		}

		public void Start4 ()
		{
		}

		public void Pause5 ()
		{
		}

		public void Resume3 ()
		{
		}

		/// <summary>
		/// With IsPaused also true, a caller checking both sees the session as running and paused
		/// at once.
		/// </summary>
		public bool IsRunning ()
		{
			return true;
		}

		public bool IsPaused ()
		{
			return true;
		}

		#endregion

		#region IDisposable implementation

		public void Dispose ()
		{
			Dispose (true);
			// Keeps the finalizer from running again once disposal has been done explicitly.
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			// Makes a second Dispose, from either path, return without doing anything.
			if (disposed)
				return;
			disposed = true;
		}

		~PlaybackSession ()
		{
			// Passes false, the standard signal for finalizer-time cleanup; here it has the same
			// effect as true.
			Dispose (false);
		}

		#endregion

		public PlaybackSession ()
		{
		}
	}
}
