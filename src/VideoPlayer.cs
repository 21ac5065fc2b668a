/*
 * Plays a media file in an Android VideoView behind the PlayerBase interface. Java MediaPlayer
 * callbacks arrive through small listener objects that turn them into C# events, which this player
 * passes on as loaded, playing, seeked, finished and stopped notifications. The MediaPlayer is
 * reachable only after preparation, through PreparedListener.Player, so volume, looping and track
 * calls do nothing before then. LoadAsync stops the current video, sets the new path and seeks to
 * the source's start position. Once prepared, playback starts on its own. Audio tracks are read
 * lazily from the player and cached until the next load.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Graphics;
using Android.Media;

namespace DalraVel
{
	public class VideoPlayer : PlayerBase
	{
		#region ::::NESTED CLASS::::
		/// <summary>
		/// Maps a position in the audio-only list to the index in the player's full track list.
		/// </summary>
		private class TrackEntry
		{
			public int TrackIndex;
			public string Language;
		}
		#endregion





		#region ::::VAR::::
		private EventLog eventLog;

		private bool paused;

		private PreparedListener preparedListener;
		private CompletionListener completionListener;
		private ErrorListener errorListener;

		private string videoPath;

		private MediaKind mediaKind;
		private int frameHeight;
		private int frameWidth;

		/// <summary>
		/// Muting leaves volumeLevel untouched, so unmuting restores the last level set.
		/// </summary>
		private bool silenced;

		private double volumeLevel;

		private List<TrackEntry> tracks;

		private bool disposed;

		public VideoView Video {
			get {
				return nativeView as VideoView;
			}
		}
		#endregion





		#region ::::INIT&DISPOSE::::
		public VideoPlayer (object context)
		{
			eventLog = new EventLog ();

			// View
			nativeView = new VideoView ((Android.Content.Context)context);
			Initialize ((Android.Content.Context)context);

			AttachEvents ();
		}
		#endregion





		#region ::::EXTENDS::::
		public override void SetScale (double width, double height)
		{
			SetSize (width, height);
		}

		public override void SetCrop (Bounds bounds)
		{
			SetBounds (bounds);
		}

		public override void SetCrop (double x, double y, double width, double height)
		{
			SetBounds (x, y, width, height);
		}

		public override void SetPaused (bool value)
		{
			paused = value;
		}

		public override void Stop ()
		{
			// Rewinds before pausing, so a later Play starts from the beginning.
			Video.SeekTo (0);
			Video.Pause ();
		}

		public override async System.Threading.Tasks.Task LoadAsync (ContentSource source, List<ContentSource> sources)
		{
			// Stops the old video before the path changes.
			Stop ();

			// Check file exsistence
			try
			{
				// Get file path
				string folder = ViewUtils.CreateHandler (source.Storage, source.Kind).RootPath;
				mediaKind = source.Kind;
				videoPath = System.IO.Path.Combine (folder, ViewUtils.NormalizePath (((FileItem)source).FileName));

				// Set video path; its tracks are read anew
				tracks = null;
				Video.SetVideoPath (videoPath);

				// Seek video
				SeekTo (source.StartPosition);

				// Suppose it is fine
				source.HasError = false;
			}
			catch (Exception ex)
			{
				ConsoleLogger.Error (string.Format ("lnpm nnrn dpgp:{0}", ex.ToString ()));
				// Only failures while building or setting the path are caught here; playback
				// errors arrive later through ErrorListener.
				source.HasError = true;
			}

			// All loading above runs synchronously; awaiting an empty task only makes the method
			// awaitable.
			await System.Threading.Tasks.Task.Factory.StartNew (() => { });
		}

		public override double GetPosition ()
		{
			// VideoView reports positions and durations in milliseconds, and SeekTo takes the same
			// unit, truncated to an int.
			return Video.CurrentPosition;
		}

		public override double GetDuration ()
		{
			return Video.Duration;
		}

		public override double GetBuffered ()
		{
			// A percentage from 0 to 100, not a time.
			return Video.BufferPercentage;
		}

		public override double GetVolume ()
		{
			// Reports 0 while muted but keeps the stored level.
			return silenced ? 0.0 : volumeLevel;
		}

		public override void SeekTo (double position)
		{
			Video.SeekTo ((int)position);
		}

		public override void Play ()
		{
			Video.Start ();
		}

		public override void Pause ()
		{
			Video.Pause ();
		}

		public override void SetRate (double value)
		{
			// Unable to apply
		}

		public override void SetMuted (bool enabled)
		{
			silenced = enabled;
			if (silenced)
			{
				ApplyVolume (0.0);
			}
			else
			{
				ApplyVolume (volumeLevel);
			}
		}

		public override bool IsReady ()
		{
			// True once any video has been prepared; LoadAsync does not clear the captured player.
			return preparedListener != null && preparedListener.Player != null;
		}

		public override void SetLoop (bool enabled)
		{
			if (preparedListener != null && preparedListener.Player != null)
			{
				preparedListener.Player.Looping = enabled;
			}
		}

		public override void SetVolume (double value)
		{
			volumeLevel = value;
			// Stores the level even while muted so that SetMuted(false) can apply it; before
			// preparation nothing reaches the player.
			ApplyVolume (silenced ? 0.0 : value);
		}

		public override void SetBalance (double value)
		{
			// Unable to apply
		}

		public override int GetTrackCount ()
		{
			int count = 0;
			List<TrackEntry> list = GetTracks ();
			if (list != null)
			{
				count = list.Count;
			}
			return count;
		}

		public override string GetTrackName (int index)
		{
			string name = "";
			List<TrackEntry> list = GetTracks ();
			// Out-of-range indexes and an unprepared player give an empty name.
			if (list != null && index >= 0 && index < list.Count)
			{
				name = list[index].Language;
			}
			return name;
		}

		public override void SelectTrack (int index)
		{
			List<TrackEntry> list = GetTracks ();
			if (preparedListener != null && preparedListener.Player != null && list != null && index >= 0 && index < list.Count)
			{
				// Converts the audio-list index to the full track index. For example, track info
				// [video, audio en, text, audio fr] yields entries (1, en) and (3, fr), so index 1
				// selects track 3.
				preparedListener.Player.SelectTrack (list[index].TrackIndex);
			}
		}
		#endregion

		#region ::::EXTENDS_PRIVATE::::
		private void ApplyVolume (double value)
		{
			if (preparedListener != null && preparedListener.Player != null)
			{
				preparedListener.Player.SetVolume ((float)value, (float)value);
			}
		}

		private List<TrackEntry> GetTracks ()
		{
			// Get audio tracks
			if (tracks == null && preparedListener != null && preparedListener.Player != null)
			{
				tracks = new List<TrackEntry> ();
				var info = preparedListener.Player.GetTrackInfo ();
				for (int i = 0; i < info.Length; i++)
				{
					if (info[i].TrackType == MediaTrackType.Audio)
					{
						tracks.Add (new TrackEntry () { TrackIndex = i, Language = info[i].Language });
					}
				}
			}

			return tracks;
		}
		#endregion





		#region ::::EVENTS::::
		private void AttachEvents ()
		{
			// Created first because seek-complete events also come through this listener once the
			// player is prepared.
			preparedListener = new PreparedListener ();
			Video.SetOnPreparedListener (preparedListener);
			preparedListener.Prepared += OnPlayerPrepared;
			eventLog.Register ("lpn");

			preparedListener.SeekCompleted += OnPlayerSeekCompleted;
			eventLog.Register ("gpn");

			completionListener = new CompletionListener ();
			Video.SetOnCompletionListener (completionListener);
			completionListener.Completed += OnPlayerCompletion;
			eventLog.Register ("npn");

			errorListener = new ErrorListener ();
			Video.SetOnErrorListener (errorListener);
			errorListener.Errored += OnPlayerError;
			eventLog.Register ("mpn");
		}

		private void DetachEvents ()
		{
			preparedListener.Prepared -= OnPlayerPrepared;
			eventLog.Unregister ("lpn");

			preparedListener.SeekCompleted -= OnPlayerSeekCompleted;
			eventLog.Unregister ("gpn");
			// Unhooks seek completion on the MediaPlayer before the prepared listener is removed
			// from the view.
			preparedListener.Detach ();
			Video.SetOnPreparedListener (null);

			completionListener.Completed -= OnPlayerCompletion;
			eventLog.Unregister ("npn");
			Video.SetOnCompletionListener (null);

			errorListener.Errored -= OnPlayerError;
			eventLog.Unregister ("mpn");
			Video.SetOnErrorListener (null);
		}

		private void OnPlayerPrepared (object sender, EventArgs e)
		{
			RaiseLoaded ();
			// Playback starts as soon as the video is prepared, before the frame check below.
			Play ();

			// Check it has Thumbnail if a preset video
			if (mediaKind == MediaKind.Preset)
			{
				Android.Media.MediaMetadataRetriever retriever = new Android.Media.MediaMetadataRetriever ();
				Bitmap frame = null;
				retriever.SetDataSource (videoPath);
				// Asks for the frame at time 0; when none comes back, the frame size is recorded
				// as 0x0.
				frame = retriever.GetFrameAtTime (0);

				if (frame != null)
				{
					// Exist
					frameHeight = frame.Height;
					frameWidth = frame.Width;
				}
				else
				{
					// NOT 
					frameHeight = 0;
					frameWidth = 0;
				}
			}

			RaisePlaying ();
		}

		private void OnPlayerError (object sender, EventArgs e)
		{
			RaiseStopped ();
		}

		private void OnPlayerCompletion (object sender, EventArgs e)
		{
			RaiseFinished ();
		}

		private void OnPlayerSeekCompleted (object sender, EventArgs e)
		{
			RaiseSeeked ();
		}
		#endregion





		#region ::::DISPOSE::::
		protected override void Dispose (bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				DetachEvents ();
				ConsoleLogger.Debug (eventLog.Dump ());
			}

			disposed = true;
			base.Dispose (disposing);
		}
		#endregion
	}


	internal class PreparedListener : Java.Lang.Object, MediaPlayer.IOnPreparedListener
	{
		public MediaPlayer Player;
		private SeekCompleteListener seekListener;
		/// <summary>
		/// Empty delegates let these events be raised with no null check.
		/// </summary>
		public event EventHandler<EventArgs> Prepared = delegate { };
		public event EventHandler<EventArgs> SeekCompleted = delegate { };
		public PreparedListener ()
		{
		}

		/// <summary>
		/// The player is captured and seek completion hooked here, because MediaPlayer is only
		/// handed over once it is prepared.
		/// </summary>
		public void OnPrepared (MediaPlayer player)
		{
			Player = player;
			seekListener = new SeekCompleteListener ();
			Player.SetOnSeekCompleteListener (seekListener);
			seekListener.SeekCompleted += OnSeekCompleted;
			Prepared (this, new EventArgs ());
		}

		private void OnSeekCompleted (object sender, EventArgs e)
		{
			SeekCompleted (this, new EventArgs ());
		}

		public void Detach ()
		{
			// The seek listener exists only after OnPrepared, so before then there is nothing to
			// unhook.
			if (Player != null)
			{
				seekListener.SeekCompleted -= OnSeekCompleted;
				Player.SetOnSeekCompleteListener (null);
			}
		}
	}

	internal class CompletionListener : Java.Lang.Object, MediaPlayer.IOnCompletionListener
	{
		public event EventHandler<EventArgs> Completed = delegate { };
		public CompletionListener ()
		{
		}

		public void OnCompletion (MediaPlayer player)
		{
			Completed (this, new EventArgs ());
		}
	}

	internal class ErrorListener : Java.Lang.Object, MediaPlayer.IOnErrorListener
	{
		public event EventHandler<EventArgs> Errored = delegate { };
		public ErrorListener ()
		{
		}

		public bool OnError (MediaPlayer player, MediaError what, int extra)
		{
			Errored (this, new EventArgs ());
			// Returning true tells MediaPlayer the error was handled, so it does not also call the
			// completion listener.
			return true;
		}
	}

	internal class SeekCompleteListener : Java.Lang.Object, MediaPlayer.IOnSeekCompleteListener
	{
		public event EventHandler<EventArgs> SeekCompleted = delegate { };

		public SeekCompleteListener ()
		{
		}

		public void OnSeekComplete (MediaPlayer player)
		{
			SeekCompleted (this, new EventArgs ());
		}
	}
}
