// Stand-in for the Android platform: Android.Widget.TextView and EditText keep their text and its style, and
// measure the text with the metrics of their TextPaint (see Android.Text.TextPaint).
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; } = "";

        public TextPaint Paint { get; } = new TextPaint();

        public int CurrentTextColor { get; private set; } = Color.Black;

        public void SetTextColor(Color color) { CurrentTextColor = color; }

        public GravityFlags Gravity { get; set; } = GravityFlags.Left;

        public Typeface Typeface { get { return Paint.Typeface; } set { Paint.Typeface = value; } }

        public TypefaceStyle TypefaceStyle { get; private set; }

        public void SetTypeface(Typeface typeface, TypefaceStyle style) { Typeface = typeface; TypefaceStyle = style; }

        public float TextSize { get { return Paint.TextSize; } }

        public void SetTextSize(ComplexUnitType unit, float size) { Paint.TextSize = size; }

        public float LineSpacingExtra { get; private set; }
        public float LineSpacingMultiplier { get; private set; } = 1f;

        public void SetLineSpacing(float add, float mult) { LineSpacingExtra = add; LineSpacingMultiplier = mult; }

        public bool IsSingleLine { get; private set; }

        public void SetSingleLine(bool singleLine) { IsSingleLine = singleLine; }

        /// <summary>The text's own size plus padding, wrapped at a bounded width unless single-line.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int horizontal = PaddingLeft + PaddingRight, vertical = PaddingTop + PaddingBottom;
            bool bounded = MeasureSpec.GetMode(widthMeasureSpec) != MeasureSpecMode.Unspecified;
            int wrapAt = bounded && !IsSingleLine ? System.Math.Max(0, MeasureSpec.GetSize(widthMeasureSpec) - horizontal) : int.MaxValue;
            var lines = Paint.BreakLines(Text, wrapAt);
            int width = 0;
            foreach (string line in lines) width = System.Math.Max(width, (int)System.Math.Ceiling(Paint.MeasureText(line)));
            int height = (int)System.Math.Ceiling(lines.Count * Paint.FontSpacing * LineSpacingMultiplier + (lines.Count - 1) * LineSpacingExtra);
            SetMeasuredDimension(Resolve(width + horizontal, widthMeasureSpec), Resolve(height + vertical, heightMeasureSpec));
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }
}
