// Stand-in for the Android platform: Android.Graphics.Drawables; a drawable keeps what is set on it.
using System.IO;

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public ColorFilter ColorFilter { get; private set; }

        public void SetColorFilter(Color color, PorterDuff.Mode mode) { ColorFilter = new PorterDuffColorFilter(color, mode); }

        /// <summary>Decodes an image stream; null when it holds no image.</summary>
        public static Drawable CreateFromStream(Stream stream, string srcName)
        {
            using (stream)
            {
                Bitmap bitmap = BitmapFactory.DecodeStream(stream);
                return bitmap == null ? null : new BitmapDrawable(bitmap);
            }
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }

        public Color Color { get; }
    }

    public class GradientDrawable : Drawable
    {
        public int Color { get; private set; }
        public float CornerRadius { get; private set; }
        public int StrokeWidth { get; private set; }
        public int StrokeColor { get; private set; }

        public void SetColor(int argb) { Color = argb; }

        public void SetCornerRadius(float radius) { CornerRadius = radius; }

        public void SetStroke(int width, int color) { StrokeWidth = width; StrokeColor = color; }
    }
}
