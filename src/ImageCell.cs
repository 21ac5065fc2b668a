/*
 * Shows an image in an ImageView: either an icon asset shared through a static reference-counted
 * cache, or a thumbnail bitmap decoded from a media file. A cell is built from a change record, a
 * data source or a direct path. ApplySource then derives the size, path and caption from whichever
 * was given, sizes the view and loads the icon. Each LoadImage adds one reference to a cache
 * entry, and Dispose releases one, disposing the drawable at zero. A cell with no icon path
 * instead recycles its own bitmap.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;

namespace DalraVel
{
	public class ImageCell : HybridViewBase
	{

		#region ::::IMAGE CACHE::::
		/// <summary>
		/// Static, so every cell shares one drawable per icon path until ClearCache runs.
		/// </summary>
		private static SortedDictionary<string, CacheEntry> cache = new SortedDictionary<string, CacheEntry>();

		private class CacheEntry
		{
			public string Path;
			/// <summary>
			/// A new entry starts at 0, and the first LoadImage raises it to 1.
			/// </summary>
			public int RefCount;
			public Drawable Drawable;
			public CacheEntry ()
			{
			}
		}
		#endregion 





		#region ::::VAR::::
		private Size imageSize;
		private string imagePath;

		private double cellWidth;
		private double cellHeight;
		private ChangeRecord changeRecord;
		private DataSource dataSource;
		private string caption;

		/// <summary>
		/// Set only by LoadMediaAsync; Dispose releases it only when imagePath is empty.
		/// </summary>
		private Bitmap bitmap;

		private bool disposed;

		public ImageView Image {
			get {
				return nativeView as ImageView;
			}
		}
		#endregion





		#region ::::INIT/DISPOSE::::
		public ImageCell (object context)
		{
			// View
			nativeView = new ImageView ((Android.Content.Context)context);
			Initialize ((Android.Content.Context)context);
		}

		public ImageCell (object context, DataSource source) : this (context)
		{
			// Media
			cellWidth = ContentLoaders.DefaultSize;
			cellHeight = ContentLoaders.DefaultSize;
			dataSource = source;
		}

		public ImageCell (object context, ChangeRecord record) : this (context)
		{
			// Media
			cellWidth = ContentLoaders.DefaultSize;
			cellHeight = ContentLoaders.DefaultSize;
			changeRecord = record;
		}

		public ImageCell (object context, string path) : this (context, path, ContentLoaders.DefaultSize, ContentLoaders.DefaultSize)
		{
		}

		public ImageCell (object context, string path, double width, double height) : this (context)
		{
			// Media
			cellWidth = width;
			cellHeight = height;

			imagePath = path;
		}

		public void ApplySource ()
		{
			// Media
			if (changeRecord != null)
			{
				// A separator becomes a strip one eighth as tall as it is wide: 80 wide gives 10
				// high.
				if (changeRecord.Change == ChangeKind.Separator)
				{
					cellHeight = cellWidth * 0.125;
				}

				imagePath = changeRecord.ImagePath;
				caption = changeRecord.Caption;
			}
			else if (dataSource != null)
			{
				// Line quality gives a strip one eighth thick: vertical when flipped vertically,
				// horizontal otherwise.
				if (dataSource.Quality == RenderQuality.Line)
				{
					if (dataSource.Flip == FlipMode.Vertical)
					{
						cellWidth = cellHeight * 0.125;
					}
					else
					{
						cellHeight = cellWidth * 0.125;
					}
				}

				imagePath = dataSource.ImagePath;
				caption = dataSource.Caption;
			}


			// View
			SetSize (cellWidth, cellHeight);


			// Content
			LoadImage (imagePath);

			if (!String.IsNullOrEmpty (caption))
			{
				Caption = caption;
			}
		}

		public void LoadImage (string path)
		{
			imagePath = path;

			// The asset is read only on the first request for a path, from Icons/ followed
			// directly by the theme and then the path.
			if (!cache.ContainsKey (path))
			{
				Drawable drawable = Drawable.CreateFromStream (context.Assets.Open (string.Format ("Icons/{0}{1}", ContentLoaders.IconTheme, path)), (string)null);
				cache.Add (path, new ImageCell.CacheEntry () { Path = path, RefCount = 0, Drawable = drawable });
			}

			Image.SetImageDrawable (cache[path].Drawable);
			// Incremented on every call, including the repeat loads done by Refresh.
			cache[path].RefCount ++;
		}

		public override void Refresh ()
		{
			if (imagePath == null)
			{
				return;
			}
			LoadImage (imagePath);
		}

		public static void ClearCache ()
		{
			// Keys are copied first because removing entries while enumerating the dictionary
			// would throw. Counts are ignored, so a later Dispose finds no entry and leaves its
			// drawable on the view.
			if (cache != null)
			{
				string[] keys = new string[cache.Keys.Count];
				cache.Keys.CopyTo (keys, 0);

				foreach (string key in keys)
				{
					ImageCell.CacheEntry entry = cache[key];
					cache.Remove (key);
					entry.Drawable.Dispose ();
					entry.Drawable = null;
				}
			}
		}

		public void ResetPath (HybridViewBase owner)
		{
			imagePath = null;
		}


		public async System.Threading.Tasks.Task LoadMediaAsync (ContentSource source)
		{
			// With the path cleared, Dispose treats this cell as owning a bitmap, unless the
			// fallback icon below sets the path again.
			imagePath = null;
			imageSize = new Size ()
			{
				Width = 0.0,
				Height = 0.0
			};

			try
			{
				// Format file path
				string filePath = ViewUtils.NormalizePath (((FileItem)source).FileName);

				// Prepare thumbnail options
				Android.Graphics.BitmapFactory.Options boundsOptions = new Android.Graphics.BitmapFactory.Options ();
				boundsOptions.InJustDecodeBounds = true;

				// Decode files
				string fullPath = System.IO.Path.Combine (ViewUtils.CreateHandler (source.Storage, source.Kind).RootPath, filePath);
				Android.Graphics.BitmapFactory.DecodeFile (fullPath, boundsOptions);

				// Save original size
				imageSize = new Size ()
				{
					Width = boundsOptions.OutWidth,
					Height = boundsOptions.OutHeight
				};

				// Save thumbnail
				if (imageSize.Width > 0 && imageSize.Height > 0)
				{
					// Prepare thumbnail options
					Android.Graphics.BitmapFactory.Options sampleOptions = new Android.Graphics.BitmapFactory.Options ();
					// Takes the larger whole-number ratio of image size to Extent: 4000x3000 into
					// 200x200 gives max(20, 15) = 20. BitmapFactory rounds this down to a power of
					// two.
					sampleOptions.InSampleSize = System.Math.Max ((int)imageSize.Width / (int)Extent.Width, (int)imageSize.Height / (int)Extent.Height);

					// Save thumbnail
					bitmap = Android.Graphics.BitmapFactory.DecodeFile (fullPath, sampleOptions);
					Image.SetImageBitmap (bitmap);
				}
			}
			catch (Exception ex)
			{
				ConsoleLogger.Error (string.Format ("rcqm ddcn dpgp:{0}", ex.ToString ()));
			}

			// Check original size
			if (imageSize.Width <= 0.0 || imageSize.Height <= 0.0)
			{
				LoadImage (ContentLoaders.GetDefaultIcon ());
			}


			await System.Threading.Tasks.Task.Factory.StartNew (() => { });
		}

		public Size GetImageSize ()
		{
			return imageSize;
		}

		public void ApplyRotation (InputEvent orientation)
		{
			if (orientation == InputEvent.Rotated)
			{
				Image.Rotation = 90;

				// Half the gap between inner width and inner height: Width 120, Height 80 and no
				// margins give 20, shifting the image 20 left and 20 down.
				float offset = (float)((Width - MarginX - (Height - MarginY)) / 2.0);
				Image.TranslationX = -offset;
				Image.TranslationY = offset;
			}
			else
			{
				Image.Rotation = 0;
				Image.TranslationX = 0;
				Image.TranslationY = 0;
			}
		}

		public void SetFlips (bool rotateRight, bool rotateLeft, bool upsideDown)
		{
			if (FlipLocked)
			{
				return;
			}

			//save value
			FlipRight = rotateRight;
			FlipLeft = rotateLeft;
			FlipUpsideDown = upsideDown;

			// Angles add up: right plus upside-down gives 270, right plus left cancels to 0, and
			// left alone gives -90.
			int angle = (FlipRight ? 90 : 0) + (FlipLeft ? -90 : 0) + (FlipUpsideDown ? 180 : 0);
			if (angle == 0)
			{
				Image.Rotation = 0;
				Image.TranslationX = 0;
				Image.TranslationY = 0;
			}
			else
			{
				Image.Rotation = angle;
				// Only quarter turns swap width and height, so 180 gets no shift; -90 % 180 is
				// -90, which is still nonzero.
				float offset = (angle % 180 != 0) ? (float)((Width - MarginX - (Height - MarginY)) / 2.0) : 0f;
				Image.TranslationX = -offset;
				Image.TranslationY = offset;
			}
		}
		protected override void Dispose (bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				// img
				if (!string.IsNullOrEmpty (imagePath))
				{
					if (cache.ContainsKey (imagePath))
					{
						ImageCell.CacheEntry entry = cache[imagePath];
						entry.RefCount --;

						// Below zero means more releases than loads; the entry is kept and only a
						// warning is logged.
						if (entry.RefCount < 0)
						{
							ConsoleLogger.Warning (string.Format ("bcqm:mllp:rhln:rfp={0}, lhnp={1}", imagePath, entry.RefCount));
						}
						else if (entry.RefCount == 0)
						{
							cache.Remove (imagePath);
							entry.Drawable.Dispose ();
							entry.Drawable = null;
							entry = null;
						}

						Image.SetImageDrawable (null);
					}
				}
				else
				{
					// With no icon path the cell owns its thumbnail, so the bitmap is detached
					// from the view before Recycle frees its pixels.
					Image.SetImageBitmap (null);
					if (bitmap != null)
					{
						bitmap.Recycle ();
						bitmap.Dispose ();
						bitmap = null;
					}
				}
			}

			disposed = true;
			base.Dispose (disposing);
		}
		#endregion
	}
}
