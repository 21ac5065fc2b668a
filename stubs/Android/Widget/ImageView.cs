// Stand-in for the Android platform: Android.Widget.ImageView keeps the drawable it shows.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public Drawable Drawable { get; private set; }

        public void SetImageDrawable(Drawable drawable) { Drawable = drawable; }

        public void SetImageBitmap(Bitmap bitmap) { Drawable = bitmap == null ? null : new BitmapDrawable(bitmap); }
    }
}
