/*
 * Draws text inside an Android FrameLayout with one main TextView and, when shadows are on, four
 * copies placed diagonally around it to fake a shadow. Setters change the main label and then call
 * a Sync method that copies the same setting onto the shadow copies, while the font, gravity and
 * size setters walk every label directly. UpdateShadow, run from SetShadow, builds the copies
 * lazily and pushes every synced setting onto them at creation. LayoutLabels positions all labels
 * from the frame's layout size and reruns on width, height and load changes.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using DalraVel;

namespace DalraVel
{
	public class ShadowedTextLabel : HybridViewBase, LabelBase, Container
	{
		private double lineSpacing;
		private bool lineSpacingSet = false;
		private double textSize;
		private Typeface typeface = null;
		private Alignment2 fontStyle;


		TextView mainLabel;
		void OnLabelsCreated ()	// dummy
		{
		}


		public FrameLayout Container2 {
			get { return nativeView as FrameLayout; }
		}

		/// <summary>
		/// Reports 0 when shadows are off, so LayoutLabels gives the main label the whole frame.
		/// </summary>
		public int ShadowOffset {
			get {
				if (!ShadowEnabled) {
					return 0;
				}
				return shadowOffset;
			}
		}

		private int shadowOffset = 1;

		/// <summary>
		/// Read by ShadowOffset and LayoutLabels, but shadow labels are only created or removed
		/// when SetShadow runs UpdateShadow.
		/// </summary>
		public bool ShadowEnabled;

		TextView shadowTopLeft;
		TextView shadowTopRight;
		TextView shadowBottomLeft;
		TextView shadowBottomRight;
		/// <summary>
		/// shadowLabels holds the four shadow copies once created; allLabels holds the main label
		/// plus those copies and is what the font, gravity and size setters walk.
		/// </summary>
		List<TextView> shadowLabels;
		List<TextView> allLabels;
		bool disposed = false;


		/// <summary>
		/// Positions by X/Y and sets layout width and height, clamped at 0 so an offset larger than
		/// half the frame cannot give a negative size.
		/// </summary>
		private void PlaceLabel (TextView label, Bounds bounds)
		{
			label.SetX ((float)bounds.Location.X);
			label.SetY ((float)bounds.Location.Y);

			var lp = label.LayoutParameters;
			lp.Width = System.Math.Max (0, (int)bounds.Size.Width);
			lp.Height = System.Math.Max (0, (int)bounds.Size.Height);
			label.LayoutParameters = lp;
		}


		/// <summary>
		/// Takes the first item each pass until the list is empty, detaching it from the frame as
		/// it goes.
		/// </summary>
		private void RemoveLabels (List<TextView> labels)
		{
			while (labels.Count > 0) {
				TextView label = labels [0];
				Container2.RemoveView (label);
				labels.Remove (label);
				label = null;
			}
		}


		/// <summary>
		/// Initializes a new instance of the ShadowedTextLabel class.
		/// </summary>
		public ShadowedTextLabel (object context) : base ()
		{
			this.context = (global::Android.Content.Context)context;

			nativeView = new FrameLayout ((global::Android.Content.Context)context);
			Initialize ((global::Android.Content.Context)context);

			typeface = Android.Graphics.Typeface.Default;

			lineSpacingSet = false;

			mainLabel = new TextView (this.context);
			allLabels = new List<TextView> () { mainLabel };
			shadowLabels = new List<TextView> ();

			((ViewGroup)Container2).AddView (mainLabel);

			OnLabelsCreated ();
		}


		protected override void OnWidthChanged ()
		{
			base.OnWidthChanged ();
			LayoutLabels ();
		}

		protected override void OnHeightChanged ()
		{
			base.OnHeightChanged ();
			LayoutLabels ();
		}

		protected override void OnLoad ()
		{
			base.OnLoad ();
			LayoutLabels ();
		}

		public void LayoutLabels ()
		{
			int outlw = ShadowOffset;

			// The main label is inset by the offset on every side: a 100x40 frame with offset 1
			// puts it at (1,1) sized 98x38, and the shadows at (0,0), (2,0), (0,2) and (2,2), each
			// one offset away diagonally.
			Bounds bounds = new Bounds (outlw, outlw, (double)(nativeView.LayoutParameters.Width - outlw * 2), (double)(nativeView.LayoutParameters.Height - outlw * 2));
			PlaceLabel (mainLabel, bounds);

			// The count check skips placement while shadows are enabled but SetShadow has not yet
			// created the copies.
			if (ShadowEnabled && shadowLabels.Count > 0) {
				PlaceLabel (shadowTopLeft, new Bounds (bounds.Location.X - outlw, bounds.Location.Y - outlw, bounds.Size.Width, bounds.Size.Height));
				PlaceLabel (shadowTopRight, new Bounds (bounds.Location.X + outlw, bounds.Location.Y - outlw, bounds.Size.Width, bounds.Size.Height));
				PlaceLabel (shadowBottomLeft, new Bounds (bounds.Location.X - outlw, bounds.Location.Y + outlw, bounds.Size.Width, bounds.Size.Height));
				PlaceLabel (shadowBottomRight, new Bounds (bounds.Location.X + outlw, bounds.Location.Y + outlw, bounds.Size.Width, bounds.Size.Height));
			}
		}


		/// <summary>
		/// Gets or sets the font padding.
		/// </summary>
		/// <value>The font padding.</value>
		public double Padding {
			// Padding is set uniformly, so the top value stands for all four sides.
			get {
				return ((View)mainLabel).PaddingTop;
			}
			set {
				((View)mainLabel).SetPadding ((int)value, (int)value, (int)value, (int)value);
				SyncPadding ();
			}
		}

		/// <summary>
		/// Gets or sets the line spacing multiplier.
		/// </summary>
		/// <value>The line spacing multiplier.</value>
		public double LineSpacing {
			get {
				return lineSpacing;
			}
			set {
				lineSpacing = value;
				lineSpacingSet = true;
				// A zero extra and the value as multiplier, so 1.0 keeps the normal line height.
				mainLabel.SetLineSpacing (0f, (float)lineSpacing);
				SyncLineSpacing ();
			}
		}

		/// <summary>
		/// Accepted and ignored; always reads 0.
		/// </summary>
		public double ReservedSpacing {
			get {
				return 0;
			}
			set {
			}
		}

		public string Text {
			get {
				return mainLabel.Text;
			}
			set {
				mainLabel.Text = value;
				SyncText ();
			}
		}


		private Brush2 shadowColor = default(Brush2);
		private double shadowAlpha = 0.9;

		public void SetShadow (Brush2 color, double alpha)
		{
			shadowColor = color;
			shadowAlpha = alpha;

			UpdateShadow ();
		}

		/// <summary>
		/// Only the main label is recoloured; the shadow copies keep the colour from SetShadow.
		/// </summary>
		public void SetTextColor(Brush2 color) {
			mainLabel.SetTextColor (ViewUtils.ToColor (color));
		}

		double textAlpha = 1;
		public void SetTextColor (Brush2 color, double alpha)
		{
			textAlpha = alpha;
			mainLabel.SetTextColor (ViewUtils.ToColor (color, alpha));
		}


		public void SetGravity (TextAlignment alignment)
		{
			foreach (TextView i in allLabels) {
				i.Gravity = ViewUtils.GetGravity (alignment);
			}
		}

		public void ApplyEffect(TextEffect effect) {
		}

		public void SetFontStyle(Alignment2 style) {
			fontStyle = style;
			foreach (TextView i in allLabels) {
				i.SetTypeface (typeface, ViewUtils.GetTypefaceStyle (fontStyle));
			}
		}

		/// <summary>
		/// A non-default font is loaded from the app's assets at FilePath; the typeface is also
		/// stored so later style changes and measuring reuse it.
		/// </summary>
		public void SetFontAsset(FontEntry font) {
			foreach (TextView i in allLabels) {
				if (font.is_default) {
					typeface = Typeface.Default;
					i.Typeface = typeface;
				} else {
					typeface = Typeface.CreateFromAsset (context.Assets, font.FilePath);
					i.Typeface = typeface;
				}
			}

		}

		public void SetTextSize(double size) {
			textSize = size;
			foreach (TextView i in allLabels) {
				// Size is in raw pixels, not scaled units.
				i.SetTextSize (ComplexUnitType.Px, (float)textSize);
			}
		}


		public Size MeasureText(string text, double maxWidth, double maxHeight) {
			Size measured = MeasureText (text, null, maxWidth, maxHeight);
			return new Size () { Width = measured.Width, Height = measured.Height };
		}

		public Size MeasureText(string text, ContainerFrame frame, double maxWidth, double maxHeight) {
			Size result = new Size ();

			int num_w;
			// double.MaxValue means no limit (Unspecified); otherwise width is an upper bound
			// (AtMost) while height is forced exactly to maxHeight.
			if (maxWidth == double.MaxValue) {
				num_w = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
			} else {
				num_w = Android.Views.View.MeasureSpec.MakeMeasureSpec((int)maxWidth, MeasureSpecMode.AtMost);
			}

			int num_h;
			if (maxHeight == double.MaxValue) {
				num_h = Android.Views.View.MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified);
			} else {
				num_h = Android.Views.View.MeasureSpec.MakeMeasureSpec((int)maxHeight, MeasureSpecMode.Exactly);
			}

			// A throwaway TextView copies the main label's settings, so measuring leaves the
			// visible labels untouched; it is disposed before returning.
			var tv = new TextView (context);

			if (Padding != 0)
				tv.SetPadding ((int)Padding, (int)Padding, (int)Padding, (int)Padding);
			if (LineSpacing != 0)
				tv.SetLineSpacing (0f, (float)LineSpacing);
			tv.Gravity = mainLabel.Gravity;
			tv.SetTypeface (typeface, ViewUtils.GetTypefaceStyle (fontStyle));
			tv.SetTextSize (ComplexUnitType.Px, mainLabel.TextSize);
			tv.Text = text;
			tv.Measure (num_w, num_h);
			result.Height = tv.MeasuredHeight;
			result.Width = tv.MeasuredWidth;
			tv.Dispose ();
			return result;
		}


		public void ApplyOrientation(InputEvent orientation) {
			if (orientation == InputEvent.Vertical) {
				((View)Container2).Rotation = -90.0f;
				// Shift that keeps the rotated frame in place: Width 100, Height 40, X and Y 0
				// give 30, moving it 30 left and 30 down.
				var dis = (float)((Width - Y - (Height - X)) / 2);
				((View)Container2).TranslationX =  -dis;
				((View)Container2).TranslationY =  dis;
			} else {
				((View)Container2).Rotation =  0f;
				((View)Container2).TranslationX =  0f;
				((View)Container2).TranslationY =  0f;
			}
		}


		private void OnShadowLabelsCreated() {	//dummy
		}

		private void UpdateShadow() {
			if (ShadowEnabled)
			{
				// The copies are built once; later calls with shadows on only recolour them.
				if (shadowLabels.Count == 0) {
					shadowTopLeft = new TextView (context);
					shadowTopRight = new TextView (context);
					shadowBottomLeft = new TextView (context);
					shadowBottomRight = new TextView (context);
					shadowLabels.AddRange ( new List<TextView>() {shadowTopLeft, shadowTopRight, shadowBottomLeft, shadowBottomRight} );
					allLabels.AddRange (shadowLabels);
					// Inserting at index 0 puts each copy beneath the main label in the frame's
					// drawing order.
					foreach(TextView tv in shadowLabels) {
						((ViewGroup)Container2).AddView (tv, 0);
					}

					OnShadowLabelsCreated ();
					// New copies start with defaults, so every setting already applied to the main
					// label is copied over and they are laid out before showing.
					SyncGravity ();	//SetGravity
					SyncFontStyle ();	//SetFontStyle
					SyncTypefaceStyle ();	//SetFontAsset
					SyncTypeface ();	//SetFontAsset
					SyncTextSize ();	//SetTextSize
					SyncPadding ();	//Padding
					SyncLineSpacing ();	//LineSpacing
					SyncReservedSpacing ();	//ReservedSpacing
					SyncText ();	//Text
					LayoutLabels ();
				}

				foreach (TextView tv in shadowLabels) {
					((TextView)tv).SetTextColor (ViewUtils.ToColor (shadowColor, shadowAlpha));
				}
			}
			else
			{
				// Turning shadows off detaches the copies and re-lays out, which then gives the
				// main label the full frame.
				RemoveLabels(shadowLabels);
				LayoutLabels ();
			}
		}

		private void SyncPadding ()
		{
			foreach (var tv in shadowLabels) {
				tv.SetPadding (mainLabel.PaddingLeft, mainLabel.PaddingTop, mainLabel.PaddingRight, mainLabel.PaddingBottom);
			}
		}

		private void SyncLineSpacing ()
		{
			// Until LineSpacing is set, the shadow copies keep their own default spacing.
			if (lineSpacingSet) {
				foreach (var tv in shadowLabels) {
					tv.SetLineSpacing (0f, (float)LineSpacing);
				}
			}
		}

		private void SyncReservedSpacing ()
		{	// dummy
		}

		private void SyncText ()
		{
			foreach (var tv in shadowLabels) {
				tv.Text = Text;
			}
		}

		private void SyncGravity ()
		{
			foreach (var tv in shadowLabels) {
				tv.Gravity = mainLabel.Gravity;
			}
		}

		private void SyncFontStyle ()
		{	// dummy
		}

		private void SyncTypefaceStyle ()
		{
			foreach (var tv in shadowLabels) {
				tv.SetTypeface (typeface, ViewUtils.GetTypefaceStyle (fontStyle));
			}
		}

		private void SyncTypeface ()
		{
			foreach (var tv in shadowLabels) {
				tv.Typeface = mainLabel.Typeface;
			}
		}

		private void SyncTextSize ()
		{
			foreach (var tv in shadowLabels) {
				tv.SetTextSize (ComplexUnitType.Px, (float)textSize);
			}
		}



		protected override void Dispose (bool disposing)
		{
			if (disposed)
				return;

			disposed = true;

			// Detaches every label still listed in allLabels from the frame before the base class
			// disposes.
			RemoveLabels (allLabels);

			// Call base class implementation.
			base.Dispose (disposing);
		}

		/// <summary>
		/// An emphasized label stands out from the others (the clip number or times of a clip view).
		/// </summary>
		public bool Emphasized { get; set; }
	}
}
