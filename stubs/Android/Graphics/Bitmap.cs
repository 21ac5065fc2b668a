// Stand-in for the Android platform: Android.Graphics.Bitmap and BitmapFactory. Decoding is handed on to
// SkiaSharp; a bitmap keeps the size it was decoded at.
using SkiaSharp;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height) { Width = width; Height = height; }

        public int Width { get; }
        public int Height { get; }
        public bool IsRecycled { get; private set; }

        public void Recycle() { IsRecycled = true; }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        /// <summary>
        /// Null when the file is missing or no image (OutWidth and OutHeight are then -1), or when only the bounds
        /// are asked for. A sample size of n (rounded down to a power of two) divides both sides by n.
        /// </summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            opts = opts ?? new Options();
            opts.OutWidth = opts.OutHeight = -1;
            if (!System.IO.File.Exists(pathName)) return null;
            using (var codec = SKCodec.Create(pathName))
            {
                if (codec == null) return null;
                opts.OutWidth = codec.Info.Width;
                opts.OutHeight = codec.Info.Height;
            }
            if (opts.InJustDecodeBounds) return null;
            int sample = 1;
            while (sample * 2 <= opts.InSampleSize) sample *= 2;
            return new Bitmap(opts.OutWidth / sample, opts.OutHeight / sample);
        }

        internal static Bitmap DecodeStream(System.IO.Stream stream)
        {
            using (var codec = SKCodec.Create(stream))
                return codec == null ? null : new Bitmap(codec.Info.Width, codec.Info.Height);
        }
    }
}
