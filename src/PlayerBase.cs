using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// Base for media players: subclasses implement control and report state changes through the
	/// Raise methods below.
	/// </summary>
	public abstract class PlayerBase : HybridViewBase
	{
		public abstract void SetPaused(bool paused);
		public abstract void Stop();
		public abstract Task LoadAsync(ContentSource source, List<ContentSource> playlist);
		public abstract double GetPosition();
		public abstract double GetDuration();
		public abstract double GetBuffered();
		public abstract double GetVolume();
		public abstract void SeekTo(double position);
		public abstract void Play();
		public abstract void Pause();
		public abstract void SetRate(double rate);
		public abstract void SetLoop(bool loop);
		public abstract bool IsReady();
		public abstract void SetMuted(bool muted);
		public abstract void SetVolume(double value);
		public abstract void SetBalance(double value);
		public abstract int GetTrackCount();
		public abstract string GetTrackName(int index);
		public abstract void SelectTrack(int index);
		public abstract void SetScale(double width, double height);
		public abstract void SetCrop(Bounds bounds);
		public abstract void SetCrop(double x, double y, double width, double height);
		#region events pub		
		public event System.EventHandler<System.EventArgs> Playing; 
		public event System.EventHandler<System.EventArgs> Paused; 
		public event System.EventHandler<System.EventArgs> Stopped; 
		public event System.EventHandler<System.EventArgs> Finished; 
		public event System.EventHandler<System.EventArgs> Buffering; 
		public event System.EventHandler<System.EventArgs> Seeked; 
		public event System.EventHandler<System.EventArgs> Loaded; 
        
		
		/// <summary>
		/// Each Raise method checks for subscribers first, so raising with none attached does
		/// nothing; every call passes a new, empty EventArgs.
		/// </summary>
		protected void RaisePlaying()
		{
			if(this.Playing!=null)
			{this.Playing(this, new System.EventArgs());}
		}
		protected void RaisePaused()
		{
			if(this.Paused!=null)
			{this.Paused(this, new System.EventArgs());}
		}
		protected void RaiseStopped()
		{
			if(this.Stopped!=null)
			{this.Stopped(this, new System.EventArgs());}
		}
		protected void RaiseFinished()
		{
			if(this.Finished!=null)
			{this.Finished(this, new System.EventArgs());}
		}
		protected void RaiseBuffering()
		{
			if(this.Buffering!=null)
			{this.Buffering(this, new System.EventArgs());}
		}
		protected void RaiseSeeked()
		{
			if(this.Seeked!=null)
			{this.Seeked(this, new System.EventArgs());}
		}
		protected void RaiseLoaded()
		{
			if(this.Loaded!=null)
			{this.Loaded(this, new System.EventArgs());}
		}
		#endregion
	}
}
