/*
 * Implements IGroupManager, IRecoverable, IOrderListener and the ScreenBase overrides with members
 * that do nothing. Owner returns null and RetryCount returns 0. Each async method awaits an
 * already completed task, so its Task finishes synchronously. Members is a plain auto-property and
 * the only state besides the disposed flag. Disposal goes through the Dispose(bool) override,
 * which forwards to ScreenBase.
 */
using System;
using System.Collections.Generic;
using DalraVel;
using System.Threading.Tasks;

namespace DalraVel
{
	public class SessionController : ScreenBase, IGroupManager, IRecoverable, IDisposable, IOrderListener
	{
		bool disposed;

		public object Owner {
			get {
				return null;
			}
		}

		/// <summary>
		/// A constant 0, so a caller counting retries always sees none.
		/// </summary>
		public int RetryCount {
			get {
				return 0;
			}
		}

		public void Refresh ()
		{
		}

		public void Reload ()
		{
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

		/// <summary>
		/// Unlike the getters above, Members stores whatever is assigned and starts null; AddMember
		/// and RemoveMember leave it untouched.
		/// </summary>
		public List<IComponentHost> Members {
			get;
			set;
		}

		public void Attach (IRuntimeSession owner)
		{
		}

		public void Connect ()
		{
		}

		public void Start ()
		{
		}

		public void Disconnect ()
		{
		}

		public void Initialize (HostContext context)
		{
		}

		public void Close ()
		{
		}

		public async Task SubscribeAsync (HostContext context, bool force)
		{
			// Task.FromResult is already complete, so the await returns at once and the method
			// ends without yielding.
			await Task.FromResult(true);
		}

		public void Register (Message message, string text)
		{
		}

		public void SetItem (string key, bool value)
		{
		}

		public void Select (string key)
		{
		}

		public void Clear ()
		{
		}

		public void AddMember (IComponentHost member)
		{
		}

		public void RemoveMember (IComponentHost member)
		{
		}

		public void Reset7 ()
		{
		}

		public void Pause ()
		{
		}

		public void Start2 ()
		{
		}

		public void Stop ()
		{
		}

		public void Enable (bool flag)
		{
		}

		public void Disable (bool flag)
		{
		}

		public void SetLocked (bool flag)
		{
		}

		public void SetActive (bool flag)
		{
		}

		public async Task OpenAsync ()
		{
			await Task.FromResult(true);
		}

		public void Hold ()
		{
		}

		public void Release ()
		{
		}

		public async Task CloseAsync ()
		{
			await Task.FromResult(true);
		}

		public void Rename (string key, string target)
		{
		}

		public void Move (string key, string target)
		{
		}

		public void Sort ()
		{
		}

		public void ApplyFilter (ChangeSet2 changes)
		{
		}

		public void Group ()
		{
		}

		public void Ungroup ()
		{
		}

		public void Collapse ()
		{
		}

		public void Unlock ()
		{
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		/// <summary>
		/// The flag makes repeat calls return before base.Dispose, so this override forwards to
		/// ScreenBase at most once, whether the call comes from Dispose() or from the finalizer.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if(disposed) {
				return;
			}
			this.disposed = true;
			base.Dispose (disposing);
		}

		~SessionController ()
		{
			// Runs with disposing false, which still reaches base.Dispose.
			this.Dispose (false);
		}

		// ScreenBase: SessionController is the scene screen (ScreenBase tests `this is SessionController`); like its other
		// members, what a screen adds does nothing, and its awaits are already complete.
		protected override void ResetBoard ()
		{
		}

		public override async Task ApplyCommandAsync (CommandItem command)
		{
			await Task.FromResult(true);
		}

		public override void ApplyCommand (CommandItem command)
		{
		}

		public override void OnPointerDown (InputEvent2 e)
		{
		}

		public override void OnPointerUp (InputEvent2 e)
		{
		}

		public override void OnPointerMove (InputEvent2 e)
		{
		}

		public override void OnPointerEnter (InputEvent2 e)
		{
		}

		public override void OnPointerLeave (InputEvent2 e)
		{
		}

		protected override async Task WaitForBoardAsync ()
		{
			await Task.FromResult(true);
		}

		public override void ClearHighlights ()
		{
		}

		public override void SaveCheckpoint ()
		{
		}

		public override void RefreshLayers ()
		{
		}

		public override void LayoutLayers ()
		{
		}

		public override void PauseInput ()
		{
		}

		public override void ResumeInput ()
		{
		}

		public override void UpdateInfo ()
		{
		}

		public override async Task SettleAsync ()
		{
			await Task.FromResult(true);
		}

		public override void RebuildScene ()
		{
		}
	}
}
