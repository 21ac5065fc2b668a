using System;
using Android.Widget;
using Android.Views;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace DalraVel
{
    /// <summary>
    /// Frame whose child view 0 is always the border view and child view 1, when present, is the
    /// single hosted child.
    /// </summary>
    public class BorderedFrame2 : HybridViewBase
    {
        /// <summary>	The border view. </summary>

        private View borderView;

        /// <summary>	The stroke color. </summary>

        private Color strokeColor;

        /// <summary>	The stroke width. </summary>

        private int strokeWidth;

        /// <summary>	The border drawable. </summary>

        private GradientDrawable borderDrawable;

        /// <summary>	True if object has been disposed. </summary>

        private bool disposed = false;

        /// <summary>	Gets the frame layout. </summary>
        ///
        /// <value>	The frame layout. </value>

        public FrameLayout Container
        {
            get
            {
                return nativeView as FrameLayout;
            }
        }

        /// <summary>	Constructor. </summary>
        ///
        /// <param name="context">	The context. </param>

        public BorderedFrame2(object context)
        {
            // The frame layout must exist before Initialize runs and before Container is read, since
            // Container casts nativeView.
            nativeView = new FrameLayout((Android.Content.Context)context);
            Initialize((Android.Content.Context)context);

            borderView = new View((Android.Content.Context)context);
            borderView.SetX(0);
            borderView.SetY(0);
            // Starts at zero size so nothing is drawn until Resize or SetBounds supplies real
            // dimensions.
            borderView.LayoutParameters = new ViewGroup.LayoutParams(0, 0);
            borderDrawable = new GradientDrawable();
            // A transparent fill keeps the hosted child visible; only the stroke is drawn.
            borderDrawable.SetColor(Android.Graphics.Color.Transparent);
            borderDrawable.SetCornerRadius(0);
            borderView.SetBackgroundDrawable(borderDrawable);
            // Added first so it takes index 0 and sits beneath the child, which is inserted at
            // index 1.
            Container.AddView(borderView);
        }

        /// <summary>	Sets size. </summary>
        ///
        /// <param name="width">	The width. </param>
        /// <param name="height">	The height. </param>

        public override void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            UpdateBorderSize(width, height);
        }

        /// <summary>	Sets the size of the border view. </summary>
        ///
        /// <param name="width">	The width. </param>
        /// <param name="height">	The height. </param>

        private void UpdateBorderSize(double width, double height)
        {
            // The border is removed and added again at index 0 so new layout parameters apply
            // without moving it above the child.
            Container.RemoveViewAt(0);
            // Fractions are truncated, for example 120.7 by 40.2 gives 120 by 40 pixels.
            borderView.LayoutParameters = new ViewGroup.LayoutParams((int)width, (int)height);
            try
            {
                Container.AddView(borderView, 0);
            }
            catch (Exception ex)
            {
                ConsoleLogger.gbdm(" --- cpgp: llcn: " + DebugName + "  - " + ex.ToString());
                // The error is logged with this view's DebugName and then rethrown, so callers still
                // see the failure.
                throw;
            }
        }

        /// <summary>	Sets position and size. </summary>
        ///
        /// <param name="x">	  The x coordinate. </param>
        /// <param name="y">	  The y coordinate. </param>
        /// <param name="width">	  The width. </param>
        /// <param name="height">	The height. </param>

        public void SetBounds(double x, double y, double width, double height)
        {
            base.SetBounds(x, y, width, height);
            UpdateBorderSize(width, height);
        }

        /// <summary>	Sets the stroke color. </summary>
        ///
        /// <param name="color">	The color. </param>

        public void SetStrokeColor(NamedColor color)
        {
            strokeColor = global::DalraVel.ViewUtils.ToColor(color);
            // Reapplies the current width; before any width is set it is 0, so the colour alone
            // draws no stroke.
            borderDrawable.SetStroke(strokeWidth, strokeColor);
        }

        /// <summary>	Sets the stroke width. </summary>
        ///
        /// <param name="width">	The width. </param>

        public void SetStrokeWidth(double width)
        {
            strokeWidth = (int)width;
            // Truncated to whole pixels, so 2.9 gives 2.
            borderDrawable.SetStroke(strokeWidth, strokeColor);
        }

        /// <summary>	Sets the stroke width. </summary>
        ///
        /// <param name="left">	The left width. </param>
        /// <param name="top">	The top width. </param>
        /// <param name="right">	The right width. </param>
        /// <param name="bottom">	The bottom width. </param>

        public void SetStrokeWidth(double left, double top, double right, double bottom)
        {
            // One uniform stroke is used, from the truncated mean of the four sides: 1, 2, 3 and 4
            // give 2.
            strokeWidth = (int)((left + top+ right + bottom) / 4);
            borderDrawable.SetStroke(strokeWidth, strokeColor);
        }

        /// <summary>	Sets background color. </summary>
        ///
        /// <param name="brush">	The brush. </param>

        public void SetBackgroundColor5(Brush2 brush)
        {
            Container.SetBackgroundColor(global::DalraVel.ViewUtils.ToColor(brush));
        }

        /// <summary>	Sets background color. </summary>
        ///
        /// <param name="color">	The color. </param>

        public void SetBackgroundColor6(NamedColor color)
        {
            Container.SetBackgroundColor(global::DalraVel.ViewUtils.ToColor(color));
        }

        /// <summary>	Sets the child. </summary>
        ///
        /// <param name="child">	The child. </param>

        public void AddChild(HybridViewBase child)
        {
            // Only one child is kept, so an existing child is removed before the new one is
            // attached.
            ValidateName(this, child);

            if (Children.Count == 1)
                RemoveChild();

            AddChild(child, this);
            // Index 1 keeps the child above the border view at index 0.
            Container.AddView(child.View, 1);
        }

        /// <summary>	Removes the child. </summary>

        public void RemoveChild()
        {
            // Does nothing when no child is present, so calling it twice is harmless.
            if (Children.Count == 1)
            {
                RemoveChildAt(0);
                // The child view is always at index 1 because the border holds index 0.
                Container.RemoveViewAt(1);
            }
        }

        /// <summary>	Releases resources. </summary>
        /// <param name="disposing">	true if disposing. </param>
        protected override void Dispose(bool disposing)
        {
            // Guards against a second dispose running the checks and base disposal again.
            if (disposed)
                return;

            if (disposing)
            {
                // More than one tracked child breaks the single-child rule, so it is logged during
                // disposal.
                if (Children.Count > 1)
                    ConsoleLogger.lbdm(String.Format("fhqm^{0}.mllp:(rbd.ghnp > 1) ({1}:{2}).", DebugName, Container.GetChildAt(0).GetType(), Children[0].DebugName));
            }

            disposed = true;
            base.Dispose(disposing);
        }

        /// <summary>	The radius of the border's corners. </summary>
        public double CornerRadius
        {
            get { return cornerRadius; }
            set
            {
                cornerRadius = value;
                borderDrawable.SetCornerRadius((float)value);
            }
        }

        private double cornerRadius;
    }
}
