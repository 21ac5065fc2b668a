// Stand-in for the Android platform: Android.Media.MediaPlayer plays no picture or sound; it keeps what is set
// on it and reads the length and the tracks of an MP4 (ISO media) file from its boxes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Android.Media
{
    public enum MediaTrackType
    {
        Unknown = 0,
        Video = 1,
        Audio = 2,
    }

    public enum MediaError
    {
        Unknown = 1,
        ServerDied = 100,
    }

    public class MediaPlayer : Java.Lang.Object
    {
        public interface IOnPreparedListener { void OnPrepared(MediaPlayer mp); }
        public interface IOnCompletionListener { void OnCompletion(MediaPlayer mp); }
        public interface IOnErrorListener { bool OnError(MediaPlayer mp, MediaError what, int extra); }
        public interface IOnSeekCompleteListener { void OnSeekComplete(MediaPlayer mp); }

        public class TrackInfo : Java.Lang.Object
        {
            internal TrackInfo(MediaTrackType type, string language) { TrackType = type; Language = language; }

            public MediaTrackType TrackType { get; }
            public string Language { get; }
        }

        readonly List<TrackInfo> tracks = new List<TrackInfo>();
        internal IOnSeekCompleteListener SeekCompleteListener;

        /// <summary>Reads the file's movie header (length) and its tracks (handler and language); throws on a file that is no ISO media.</summary>
        internal MediaPlayer(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
                ReadBoxes(reader, reader.BaseStream.Length, null);
            if (Duration < 0) throw new IOException("no movie header: " + path);
        }

        public bool Looping { get; set; }
        public float LeftVolume { get; private set; } = 1f;
        public float RightVolume { get; private set; } = 1f;
        public int SelectedTrack { get; private set; } = -1;
        /// <summary>The length in milliseconds; -1 when unknown.</summary>
        public int Duration { get; private set; } = -1;

        public void SetVolume(float left, float right) { LeftVolume = left; RightVolume = right; }

        public void SelectTrack(int index)
        {
            if (index < 0 || index >= tracks.Count) throw new ArgumentOutOfRangeException(nameof(index));
            SelectedTrack = index;
        }

        public TrackInfo[] GetTrackInfo() { return tracks.ToArray(); }

        public void SetOnSeekCompleteListener(IOnSeekCompleteListener listener) { SeekCompleteListener = listener; }

        static uint ReadUInt32(BinaryReader r) { var b = r.ReadBytes(4); return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]); }

        static ulong ReadUInt64(BinaryReader r) { return (ulong)ReadUInt32(r) << 32 | ReadUInt32(r); }

        void ReadBoxes(BinaryReader r, long end, TrackInfoBuilder track)
        {
            while (r.BaseStream.Position + 8 <= end)
            {
                long start = r.BaseStream.Position;
                long size = ReadUInt32(r);
                string type = Encoding.ASCII.GetString(r.ReadBytes(4));
                if (size == 1) size = (long)ReadUInt64(r);
                else if (size == 0) size = end - start;
                long boxEnd = start + size;
                switch (type)
                {
                    case "moov": case "mdia": ReadBoxes(r, boxEnd, track); break;
                    case "trak":
                        var builder = new TrackInfoBuilder();
                        ReadBoxes(r, boxEnd, builder);
                        tracks.Add(new TrackInfo(builder.Type, builder.Language));
                        break;
                    case "mvhd":
                        {
                            int version = r.ReadByte(); r.ReadBytes(3);
                            if (version == 1) { ReadUInt64(r); ReadUInt64(r); } else { ReadUInt32(r); ReadUInt32(r); }
                            uint timescale = ReadUInt32(r);
                            ulong length = version == 1 ? ReadUInt64(r) : ReadUInt32(r);
                            Duration = timescale == 0 ? -1 : (int)(length * 1000 / timescale);
                            break;
                        }
                    case "mdhd":
                        if (track != null)
                        {
                            int version = r.ReadByte(); r.ReadBytes(3);
                            r.ReadBytes(version == 1 ? 28 : 16);
                            int code = (int)(ReadUInt32(r) >> 16);
                            track.Language = new string(new[] { (char)((code >> 10 & 31) + 0x60), (char)((code >> 5 & 31) + 0x60), (char)((code & 31) + 0x60) });
                        }
                        break;
                    case "hdlr":
                        if (track != null)
                        {
                            r.ReadBytes(8);
                            string handler = Encoding.ASCII.GetString(r.ReadBytes(4));
                            track.Type = handler == "soun" ? MediaTrackType.Audio : handler == "vide" ? MediaTrackType.Video : MediaTrackType.Unknown;
                        }
                        break;
                }
                r.BaseStream.Position = boxEnd;
            }
        }

        sealed class TrackInfoBuilder
        {
            public MediaTrackType Type;
            public string Language = "und";
        }
    }

    /// <summary>Takes no frame out of a video (no decoder here): GetFrameAtTime answers null.</summary>
    public class MediaMetadataRetriever : Java.Lang.Object
    {
        public string DataSource { get; private set; }

        public void SetDataSource(string path) { DataSource = path; }

        public Android.Graphics.Bitmap GetFrameAtTime(long timeUs) { return null; }
    }
}
