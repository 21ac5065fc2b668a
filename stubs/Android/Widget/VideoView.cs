// Stand-in for the Android platform: Android.Widget.VideoView opens its file through a MediaPlayer stand-in and
// reports preparation, errors, seeks and completion to its listeners through the UI loop; the position runs with
// the clock while playing.
using System;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Views;

namespace Android.Widget
{
    public class VideoView : View
    {
        MediaPlayer player;
        MediaPlayer.IOnPreparedListener preparedListener;
        MediaPlayer.IOnCompletionListener completionListener;
        MediaPlayer.IOnErrorListener errorListener;
        int position;
        DateTime playedSince;
        int playToken;

        public VideoView(Context context) : base(context) { }

        public string VideoPath { get; private set; }
        public bool IsPlaying { get; private set; }
        public int BufferPercentage { get { return player == null ? 0 : 100; } }
        public int Duration { get { return player == null ? -1 : player.Duration; } }

        public int CurrentPosition
        {
            get
            {
                if (!IsPlaying) return position;
                int now = position + (int)(DateTime.UtcNow - playedSince).TotalMilliseconds;
                return player.Duration < 0 ? now : Math.Min(now, player.Duration);
            }
        }

        public void SetOnPreparedListener(MediaPlayer.IOnPreparedListener listener) { preparedListener = listener; }
        public void SetOnCompletionListener(MediaPlayer.IOnCompletionListener listener) { completionListener = listener; }
        public void SetOnErrorListener(MediaPlayer.IOnErrorListener listener) { errorListener = listener; }

        /// <summary>Opens the file on the UI loop: the prepared listener gets the player, or the error listener the failure.</summary>
        public void SetVideoPath(string path)
        {
            VideoPath = path;
            player = null;
            IsPlaying = false;
            position = 0;
            playToken++;
            Application.PostDelayed(() =>
            {
                if (path != VideoPath) return;
                try { player = new MediaPlayer(path); }
                catch (Exception)
                {
                    if (errorListener != null) errorListener.OnError(null, MediaError.Unknown, 0);
                    return;
                }
                if (preparedListener != null) preparedListener.OnPrepared(player);
            }, 0);
        }

        public void Start()
        {
            if (player == null || IsPlaying) return;
            IsPlaying = true;
            playedSince = DateTime.UtcNow;
            ScheduleCompletion();
        }

        public void Pause()
        {
            if (!IsPlaying) return;
            position = CurrentPosition;
            IsPlaying = false;
            playToken++;
        }

        public void SeekTo(int msec)
        {
            if (player == null) { position = msec; return; }
            position = Math.Max(0, player.Duration < 0 ? msec : Math.Min(msec, player.Duration));
            playedSince = DateTime.UtcNow;
            playToken++;
            if (IsPlaying) ScheduleCompletion();
            var current = player;
            Application.PostDelayed(() => { if (current.SeekCompleteListener != null) current.SeekCompleteListener.OnSeekComplete(current); }, 0);
        }

        void ScheduleCompletion()
        {
            if (player.Duration < 0) return;
            int token = playToken;
            Application.PostDelayed(() =>
            {
                if (token != playToken || !IsPlaying) return;
                if (player.Looping) { position = 0; playedSince = DateTime.UtcNow; ScheduleCompletion(); return; }
                position = player.Duration;
                IsPlaying = false;
                if (completionListener != null) completionListener.OnCompletion(player);
            }, Math.Max(0, player.Duration - position));
        }
    }
}
