using System.IO;
using Android.Graphics.Drawables;
using SkiaSharp;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;

namespace DalraVel.Tests
{
	public class WidgetImageTests
	{
		static ContentSource Photo(string path)
		{
			// The root store ("/") holds the file under its absolute path.
			return new ContentSource { FileName = path, Storage = new ResponseEntry(ResourceKind.no_known_unit, false, null, 0), Kind = MediaKind.Image };
		}

		[Fact]
		public void J1_03_ImageCell_SharesAssetIconsAndThumbnailsMedia()
		{
			var (context, _) = Host();
			var first = new ImageCell(context, "dcdn.png") { DebugName = "i1" };
			first.ApplySource();
			var second = new ImageCell(context) { DebugName = "i2" };
			second.LoadImage("dcdn.png");
			Assert.Equal((48.0, 48.0), (first.Width, first.Height));
			Assert.Same(first.Image.Drawable, second.Image.Drawable);

			string file = Path.Combine(Path.GetTempPath(), "dalravel-photo.png");
			using (var bitmap = new SKBitmap(400, 300))
			using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
				File.WriteAllBytes(file, data.ToArray());
			var photo = new ImageCell(context) { DebugName = "p" };
			photo.SetSize(100, 100);
			photo.LoadMediaAsync(Photo(file)).Wait();
			var thumbnail = ((BitmapDrawable)photo.Image.Drawable).Bitmap;
			Assert.Equal((400.0, 300.0), (photo.GetImageSize().Width, photo.GetImageSize().Height));
			Assert.Equal((100, 75), (thumbnail.Width, thumbnail.Height));
			photo.Refresh();
			Assert.Same(thumbnail, ((BitmapDrawable)photo.Image.Drawable).Bitmap);

			photo.ApplyRotation(InputEvent.Rotated);
			Assert.Equal(90f, photo.Image.Rotation);
			photo.SetFlips(true, false, true);
			Assert.Equal(270f, photo.Image.Rotation);
			photo.Dispose();
			Assert.True(thumbnail.IsRecycled);
		}

		[Fact]
		public void AMediaFileThatGivesNoPictureShowsTheDefaultIcon()
		{
			var (context, _) = Host();
			var cell = new ImageCell(context) { DebugName = "m" };
			cell.LoadMediaAsync(Photo(Path.Combine(Path.GetTempPath(), "dalravel-missing.png"))).Wait();
			Assert.True(cell.GetImageSize().Width <= 0);
			var icon = new ImageCell(context) { DebugName = "d" };
			icon.LoadImage(ContentLoaders.GetDefaultIcon());
			Assert.Same(icon.Image.Drawable, cell.Image.Drawable);
		}

		[Fact]
		public void TheIconCacheReleasesADrawableWithItsLastCell()
		{
			var (context, _) = Host();
			ImageCell.ClearCache();
			var first = new ImageCell(context) { DebugName = "a" };
			var second = new ImageCell(context) { DebugName = "b" };
			first.LoadImage("dcdn.png");
			second.LoadImage("dcdn.png");
			var shared = (Drawable)first.Image.Drawable;
			first.Dispose();
			Assert.False(shared.IsDisposed);
			second.Dispose();
			Assert.True(shared.IsDisposed);

			var third = new ImageCell(context) { DebugName = "c" };
			third.LoadImage("dcdn.png");
			Assert.NotSame(shared, third.Image.Drawable);
			third.Dispose();
		}
	}
}
