/*
 * Draws a filled rectangle behind the frame's other views, with an optional border and rounded
 * corners. It does this with a child View at index 0 whose background is a GradientDrawable. The
 * fill, stroke and corner setters all change that one drawable. Size changes rebuild the child's
 * layout params so the drawable covers the frame's full width and height. Stroke colour and width
 * are kept in fields because GradientDrawable.SetStroke takes both together.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;

namespace DalraVel
{
	public class BorderedFrame : HybridViewBase
	{
		#region ::::VAR::::
		/// <summary>
		/// Always child 0 of the frame, so it sits behind any views added later; ResizeFill depends
		/// on that index.
		/// </summary>
		Android.Views.View fillView;

		Color strokeColor;
		int strokeWidth;
		/// <summary>
		/// Shared by every fill, stroke and corner setter; it starts transparent, with no stroke
		/// and square corners.
		/// </summary>
		private GradientDrawable background;

		private bool disposed;

		public FrameLayout Frame {
			get {
				return nativeView as FrameLayout;
			}
		}
		#endregion


		#region ::::INIT/DISPOSE::::
		public BorderedFrame (object context)
		{
			// View
			nativeView = new FrameLayout ((Android.Content.Context)context);
			Initialize ((Android.Content.Context)context);

			fillView = new Android.Views.View ((Android.Content.Context)context);
			fillView.SetX (0);
			fillView.SetY (0);
			// Zero size until SetSize or SetBounds runs, so nothing shows before the first resize.
			fillView.LayoutParameters = new ViewGroup.LayoutParams (0, 0);

			background = new GradientDrawable ();
			background.SetColor ((int)Color.Transparent);
			background.SetCornerRadius (0.0f);
			fillView.SetBackgroundDrawable (background);
			Frame.AddView (fillView);
		}

		public void SetFillColor (NamedColor color)
		{
			background.SetColor ((int)ViewUtils.ToColor (color));
		}

		public void SetFillColor (Brush2 brush)
		{
			background.SetColor ((int)ViewUtils.ToColor (brush));
		}

		public void SetFillColor (Brush2 brush, double opacity)
		{
			background.SetColor ((int)ViewUtils.ToColor (brush, opacity));
		}

		public void SetStrokeColor (NamedColor color)
		{
			strokeColor = ViewUtils.ToColor (color);

			// Uses the last stored width, so a colour set before SetStrokeWidth draws a zero-width
			// stroke until a width arrives.
			background.SetStroke (strokeWidth, strokeColor);
		}

		public void SetStrokeColor (Brush2 brush, double opacity)
		{
			strokeColor = ViewUtils.ToColor (brush, opacity);

			background.SetStroke (strokeWidth, strokeColor);
		}

		public void SetStrokeWidth (double width)
		{
			// Truncates toward zero, so 1.9 becomes a 1 pixel stroke; the stored colour is reused.
			strokeWidth = (int)width;
			background.SetStroke (strokeWidth, strokeColor);
		}

		public override void SetSize (double width, double height)
		{
			base.SetSize (width, height);
			ResizeFill (width, height);
		}

		public void SetBounds (double x, double y, double width, double height)
		{
			base.SetBounds (x, y, width, height);
			ResizeFill (width, height);
		}

		private void ResizeFill (double width, double height)
		{
			// Removing and re-adding at index 0 applies the new size and keeps the fill beneath
			// the other children.
			Frame.RemoveViewAt (0);
			fillView.LayoutParameters = new ViewGroup.LayoutParams ((int)width, (int)height);
			Frame.AddView (fillView, 0);
		}

		public void SetCornerRadius (double radiusX, double radiusY)
		{
			// GradientDrawable takes one radius here, so the two are averaged: 4 and 10 give 7.
			background.SetCornerRadius ((float)((radiusX + radiusY) / 2.0));
		}
        
		protected override void Dispose (bool disposing)
		{
			if (disposed)
			{
				return;
			}

			disposed = true;
			base.Dispose (disposing);
		}
		#endregion

		// FilterTest: the frame's scale on both axes.
		public new double Scale
		{
			// Reads only ScaleX, which the setter keeps equal to ScaleY.
			get { return nativeView.ScaleX; }
			set { nativeView.ScaleX = nativeView.ScaleY = (float)value; }
		}
	}
}
