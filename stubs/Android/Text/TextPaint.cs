// Stand-in for the Android platform: Android.Text.TextPaint, StaticLayout and Layout. There is no font renderer:
// every character advances half the text size and a line takes 1.2 times the text size; lines break at spaces,
// or inside a word longer than the width.
using System.Collections.Generic;
using Android.Graphics;

namespace Android.Text
{
    public class TextPaint : Java.Lang.Object
    {
        public float TextSize { get; set; } = 14f;

        public Typeface Typeface { get; set; } = Typeface.Default;

        public float FontSpacing { get { return TextSize * 1.2f; } }

        public float MeasureText(string text) { return (text ?? "").Length * TextSize / 2f; }

        /// <summary>The lines of the text at the given width (int.MaxValue: only at new lines).</summary>
        internal List<string> BreakLines(string text, int width)
        {
            var lines = new List<string>();
            int perLine = TextSize <= 0 ? int.MaxValue : System.Math.Max(1, (int)(width / (TextSize / 2f)));
            foreach (string paragraph in (text ?? "").Split('\n'))
            {
                string rest = paragraph;
                while (rest.Length > perLine)
                {
                    int cut = rest.LastIndexOf(' ', perLine);
                    if (cut <= 0) cut = perLine;
                    lines.Add(rest.Substring(0, cut));
                    rest = rest.Substring(cut).TrimStart(' ');
                }
                lines.Add(rest);
            }
            return lines;
        }
    }

    public abstract class Layout : Java.Lang.Object
    {
        public enum Alignment
        {
            AlignNormal = 0,
        }

        public int Width { get; protected set; }
        public int Height { get; protected set; }
    }

    public class StaticLayout : Layout
    {
        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        {
            int lines = paint.BreakLines(source, width).Count;
            Width = width;
            Height = (int)System.Math.Ceiling(lines * paint.FontSpacing * spacingmult + (lines - 1) * spacingadd);
        }
    }
}
