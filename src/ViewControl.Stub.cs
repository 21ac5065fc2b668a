/*
 * Implements the queue-processing, lifecycle, event and recovery interfaces with members that keep
 * no state. Every property returns a fixed default (null, zero or ScreenKind.Default), and every
 * void method returns without effect. Every Task-returning method hands back an already-completed
 * task. The only state is the disposed flag, which the dispose pattern at the end of the class
 * uses.
 */
using System;
using System.Collections.Generic;
using DalraVel;
using System.Threading.Tasks;

namespace DalraVel
{
	public class ViewControl : IQueueProcessor, ILifecycleComponent, IEventSource, IRecoverable, IDisposable
	{
		/// <summary>
		/// Set once by Dispose(bool), so a second call, whether from Dispose or from the finalizer,
		/// returns early.
		/// </summary>
		private bool disposed;

		public object Owner
		{
			get { return null; }
		}
		public int RetryCount
		{
			get { return 0; }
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
		public void Rebalance ()
		{
		}
		public void Commit (ChangeBatch<ListItem > items)
		{
		}
		public void Attach (LayoutHost host)
		{
		}
		public string Key
		{
			get { return null; }
		}
		public ScreenKind Status
		{
			get { return ScreenKind.Default; }
		}
		public object Owner2
		{
			get { return null; }
		}
		public int Priority
		{
			get { return 0; }
		}
		public object Payload
		{
			get { return null; }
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
		public void ProcessBatch (List<LabelItem > items)
		{
		}
		public Task ProcessAsync (LabelItem item)
		{	
			// Task.FromResult gives a completed Task<bool>, returned here as a plain Task, so an
			// awaiting caller continues at once.
			return Task.FromResult(true);

		}
		public void Process (LabelItem item)
		{
		}
		public Task ExecuteAsync (NumericValue value)
		{
			return Task.FromResult(true);
		}
		public Task ExecuteAndWaitAsync (NumericValue value)
		{	
			return Task.FromResult(true);
		}
		public void OnStart (EventInfo eventInfo)
		{
		}
		public void OnStop (EventInfo eventInfo)
		{
		}
		public void OnPause (EventInfo eventInfo)
		{
		}
		public void OnResume (EventInfo eventInfo)
		{
		}
		public void OnComplete (EventInfo eventInfo)
		{
		}
		public void OnError (EventInfo eventInfo)
		{
		}
		public void OnEvent (ComboItem item, EventInfo eventInfo)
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
		public Task FlushAsync ()
		{
			return Task.FromResult(true);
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
		public void Apply (ScreenRect from, ScreenRect to, Visibility state, bool animated)
		{
		}
		public void SetActive (bool visible)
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
		public void Enable (bool enabled)
		{
		}
		public void Disable (bool enabled)
		{
		}
		public void SetLocked (bool final)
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
		public void Start6 ()
		{
		}
		public void Stop3 ()
		{
		}

		public void Dispose ()
		{
			// Runs cleanup with disposing true, then stops the finalizer from running a second
			// pass on this object.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Virtual so a derived class can add its own cleanup; disposing is true when called from
		/// Dispose and false when called from the finalizer.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			disposed = true;
		}
		~ViewControl()
		{
			// Passes false because other managed objects may already be finalized on the finalizer
			// thread; in this class the call only sets the flag.
			this.Dispose(false);
		}
	}
}
