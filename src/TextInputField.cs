/*
 * Wraps an Android EditText as a HybridViewBase text field, mapping text, colour, size, alignment,
 * line mode and read-only state straight onto the native editor. MeasureText either lays the given
 * text out off-screen with the editor's paint or measures the editor view itself. ApplyOrientation
 * rotates the editor for vertical display.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using DalraVel;

namespace DalraVel
{
	public class TextInputField : HybridViewBase, LabelBase, Container
	{
		public EditText Editor {
			get { return nativeView as EditText; }
		}


		double textSize;
		bool multiline;

		public TextInputField (object context) : base ()
		{
			nativeView = new EditText ((global::Android.Content.Context)context);
			Initialize ((global::Android.Content.Context)context);
		}

		public bool Multiline {
			get { return multiline; }
			set {
				// SetSingleLine takes the opposite flag, so Multiline true turns single-line mode
				// off.
				multiline = value;
				((TextView)Editor).SetSingleLine (!multiline);
			}
		}

		public string Text {
			get { return ((TextView)Editor).Text; }
			set { ((TextView)Editor).Text = value; }
		}

		public bool ReadOnly {
			get { return !((View)Editor).Enabled; }
			// Read-only is modelled as a disabled view, so a read-only field also stops taking
			// input.
			set { ((View)Editor).Enabled = !value; }
		}

        /// <summary>
        /// Always reports false.
        /// </summary>
        public bool IsPassword {
			get { return false; }
		}



		public void SetGravity (TextAlignment alignment)
		{
			((TextView)Editor).Gravity = ViewUtils.GetGravity (alignment);
		}

		public void SetTextColor3(Brush2 color) {
			SetTextColor2 (color, 1);
		}
		public void SetTextColor4(NamedColor color) {
			((TextView)Editor).SetTextColor (ViewUtils.ToColor (color));
		}

		public void SetTextColor2 (Brush2 color, double alpha)
		{
			((TextView)Editor).SetTextColor (ViewUtils.ToColor (color, alpha));
		}


		public void SetBackground (NamedColor color)
		{
			((View)Editor).SetBackgroundColor (ViewUtils.ToColor (color));
		}

		public void SetTextSize2(double size) {
			// Size is in raw pixels.
			textSize = size;
			((TextView)Editor).SetTextSize (ComplexUnitType.Px, (float)textSize);
		}


		public Size MeasureText(string text, double maxWidth, double maxHeight) {
			Size result = new Size ();
			// With no height limit the text is wrapped at maxWidth using the editor's paint,
			// normal alignment, spacing multiplier 1 and no font padding; the reported width is
			// the wrap width itself, so maxWidth 200 gives 200.
			if (maxHeight == double.MaxValue) {
				Android.Text.StaticLayout staticLayout = new StaticLayout (text, ((TextView)Editor).Paint, (int)maxWidth, Android.Text.Layout.Alignment.AlignNormal, 1f, 0f, false);
				int height2 = staticLayout.Height;
				int width = staticLayout.Width;
				result.Height = height2;
				result.Width = width;
			} else {
				// Otherwise the editor view itself is measured with unlimited width and its height
				// fixed exactly to maxHeight.
				int length = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
				int sm = Android.Views.View.MeasureSpec.MakeMeasureSpec((int)maxHeight, MeasureSpecMode.Exactly);
				((View)Editor).Measure(length, sm);
				result.Height = ((View)Editor).MeasuredHeight;
				result.Width = ((View)Editor).MeasuredWidth;
			}
			return result;
		}

		/// <summary>
		/// Same steps as the overload without a frame; frame is not read.
		/// </summary>
		public Size MeasureText(string text, ContainerFrame frame, double maxWidth, double maxHeight) {
			Size result = new Size ();
			if (maxHeight == double.MaxValue) {
				Android.Text.StaticLayout staticLayout = new StaticLayout (text, ((TextView)Editor).Paint, (int)maxWidth, Android.Text.Layout.Alignment.AlignNormal, 1f, 0f, false);
				int height2 = staticLayout.Height;
				int width = staticLayout.Width;
				result.Height = height2;
				result.Width = width;
			} else {
				int length = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
				int sm = Android.Views.View.MeasureSpec.MakeMeasureSpec((int)maxHeight, MeasureSpecMode.Exactly);
				((View)Editor).Measure(length, sm);
				result.Height = ((View)Editor).MeasuredHeight;
				result.Width = ((View)Editor).MeasuredWidth;
			}
			return result;
		}


		public void ApplyOrientation (InputEvent orientation)
		{
			if (orientation == InputEvent.Vertical) {
				((View)Editor).Rotation = -90.0f;
				// Same shift as in ShadowedTextLabel: Width 100, Height 40, X and Y 0 give 30.
				var dis = (float)((Width - Y - (Height - X)) / 2);
				((View)Editor).TranslationX =  -dis;
				((View)Editor).TranslationY =  dis;
			} else {
				((View)Editor).Rotation =  0f;
				((View)Editor).TranslationX =  0f;
				((View)Editor).TranslationY =  0f;
			}
		}


		bool disposed = false;

		protected override void Dispose (bool disposing)
		{
			// The guard makes repeated Dispose calls reach the base class only once.
			if (disposed)
				return;

			disposed = true;

			// Call base class implementation.
			base.Dispose (disposing);
		}

		/// <summary>
		/// The area of the text being edited: the field's own bounds.
		/// </summary>
		public Bounds Selection {
			get { return Bounds; }
		}
	}
}
