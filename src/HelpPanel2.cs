/*
 * Shows help text as HTML in a browser view held inside a container frame. The frame is sized from
 * a layout setting, and the help markup has its bracketed placeholder tags expanded before it
 * loads. The constructor builds the frame and browser, attaches one to the other, lays them out
 * and colors the background. LayoutContent and ApplyDisplayMode can be called again later, for
 * example after a resize or a display change. RenderHelp fills in the style and script
 * placeholders, then replaces each `[[name:key]]` tag with markup before passing the result to the
 * browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DalraVel
{
    public class HelpPanel2 : IDisposable
    {
        private Object context;
        /// <summary>
        /// Owned by this panel and disposed together with the browser; callers reach it through
        /// Host.
        /// </summary>
        private ContainerFrame frame;
        private BrowserView browser;

        /// <summary>
        /// Lets the owner place the frame in its own layout; the browser stays internal.
        /// </summary>
        public ContainerFrame Host
        {
            get
            {
                return frame;
            }
        }
        #region dispose

        private bool disposed = false;

        ~HelpPanel2()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, the browser is detached from the frame before both are disposed.
        /// The finalizer passes false, so it touches neither object. The flag makes any repeated
        /// call a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed == true)
            {
                return;
            }

            if (disposing)
            {
                frame.RemoveChild(browser);
                browser.Dispose();
                frame.Dispose();
            }

            disposed = true;
        }

        #endregion dispose

        public HelpPanel2(Object context, Size size)
        {
            this.context = context;

            frame = new ContainerFrame(this.context);
            frame.DebugName = "nl";
            browser = new BrowserView(this.context);
            browser.DebugName = "dpl";

            // The browser must be a child before LayoutContent runs, because that method sizes the
            // frame and the browser together.
            frame.AddChild(browser);
            LayoutContent(size);
            ApplyDisplayMode();
        }

        public void ApplyDisplayMode()
        {
            frame.SetBackgroundColor2(ContentLoaders.pfhm.gpbp ? ContentLoaders.qrc.mpqm : ContentLoaders.qrc.lpqm, 1);
        }

        /// <summary>
        /// The frame sits inside a margin and padding, where padding is margin / 10 in integer
        /// math. Example: size 1000x800 with margin 50 gives padding 5. HFIT then yields 900x700
        /// minus 10 = 890x690, placed at (55,55). SFIT halves the height instead: 700/2 - 10 = 340.
        /// If the setting matches no branch, content keeps its new Size() values and only the
        /// padding is subtracted.
        /// </summary>
        public void LayoutContent(Size size)
        {
            Size content = new Size();
            int margin = ContentLoaders.bcf;
            int padding = margin / 10;
            if (ContentLoaders.Settings.qcgm == OrderKind.HFIT)
            {
                content.Width = size.Width - margin * 2;
                content.Height = size.Height - margin * 2;
            }
            else if (ContentLoaders.Settings.qcgm == OrderKind.SFIT)
            {
                content.Width = size.Width - margin * 2;
                content.Height = (size.Height - margin * 2) / 2;
            }
            else if (ContentLoaders.Settings.qcgm == OrderKind.WFIT)
            {
                content.Width = (size.Width - margin * 2) / 2;
                content.Height = size.Height - margin * 2;
            }
            else if (ContentLoaders.Settings.qcgm == OrderKind.XX)
            {
                content.Width = (size.Width - margin * 2) / 2;
                content.Height = (size.Height - margin * 2) / 2;
            }
            content.Width -= padding * 2;
            content.Height -= padding * 2;

            frame.SetBounds(margin + padding, margin + padding, content.Width, content.Height);

            browser.SetSize(content.Width, content.Height);
        }

        // | This method loads the html code into the viewer.
        public void RenderHelp(String html)
        {
            // The builder starts as a copy of the input, but the tags below are searched in the
            // original html. Markup added by one replacement is therefore never rescanned as a
            // tag.
            System.Text.StringBuilder builder = new System.Text.StringBuilder(html);

            // 1. insert style sheet
            builder.Replace("[[mcpm]]", "<style>  " +
                ".level00   {color:black; font-size:" + ViewUtils.DefaultFontSize + "; width:100%;}" +
                "  h2         {color:black; font-size:100%; font-weight:bold;   font-style:italic;}" +
                "  h3         {color:black; font-size: 70%; font-weight:normal; font-style:italic;}" +
                "  .level01 li{color:black; font-size: 95%; font-weight:normal; font-style:normal; list-style-type: disc;}" +
                "  .level02 li{color:black; font-size: 90%; font-weight:normal; font-style:italic; list-style-type: circle;}" +
                "  .level03 li{color:black; font-size: 85%; font-weight:normal; font-style:normal; list-style-type: square;}" +

                "  .hidden    {display:none;}" +
                "  .toggle    {background-color:white; height:" + ViewUtils.DefaultFontSize + "; width:" + ViewUtils.DefaultFontSize + "; vertical-align: middle; font-size: 50%;}" +

                "  .button    {color:red;   font-weight:bold;}" +
                "  .gesture   {color:blue;  font-weight:bold;}" +
                "  .hint      {color:green; font-weight:bold;}" +
                "  .icon      {background-color:red; height:" + ViewUtils.DefaultFontSize + "; width:" + ViewUtils.DefaultFontSize + "; vertical-align: middle;}" +
                "</style>");

            // 2. insert toggle functionlity
            builder.Replace("[[fldn]]",
                "<script type='text/javascript'> " +
                "   function toggleVisibility(id) " +
                "   { " +
                "       var controlElement = document.getElementById(id+'Control'); " +
                "       var targetElement = document.getElementById(id); " +
                "       if (targetElement.style.display == 'block') " +
                "       { " +
                "           targetElement.style.display = 'none'; " +
                "           controlElement.value = '...'; " +
                "       } " +
                "       else " +
                "       { " +
                "           targetElement.style.display = 'block'; " +
                "           controlElement.value = '.'; " +
                "       } " +
                "   }" +
                "</script>");

            // 3. add toggle tags functionality
            String pattern1 = "flgm";
            // Substring(name length + 3) skips the "[[" and the ":" after the name. For
            // "[[flgm:intro]]" that is 4 + 3 = 7, leaving "intro]]" and then "intro". The button's
            // id is key + "Control", which is the id toggleVisibility looks up. The button starts
            // with the label "...".
            foreach (String item in FindTags(html, pattern1))
            {
                String tag = item.ToString();
                String key = tag.Substring(pattern1.Length + 3).Replace("]]", "");
                builder.Replace(tag, "&nbsp;&nbsp;<input class=\"toggle\" type=\"button\" id=\"" + key + "Control\" value=\"...\" onclick=\"toggleVisibility('" + key + "');\" />");
            }

            // 4. search and replace tags
            String pattern2 = "rbh";
            // Renders a normalized label followed by an icon whose src is SelectedFontPath + key +
            // ".png". The format arguments are swapped on purpose so that {1} holds the path.
            foreach (String item in FindTags(html, pattern2))
            {
                String tag = item.ToString();
                String key = tag.Substring(pattern2.Length + 3).Replace("]]", "");
                builder.Replace(tag, "<span class=\"button\">" + ContentLoaders.Strings.Normalize(key) + "</span>&nbsp;" +
                    String.Format("<img class=\"icon\" src=\"{1}{0}.png\"/>", key, ViewUtils.SelectedFontPath));
            }

            // Same label as the previous tag, but without the icon.
            String pattern3 = "rqd";
            foreach (String item in FindTags(html, pattern3))
            {
                String tag = item.ToString();
                String key = tag.Substring(pattern3.Length + 3).Replace("]]", "");
                builder.Replace(tag, "<span class=\"button\">" + ContentLoaders.Strings.Normalize(key) + "</span>");
            }

            // Icon only, built with the same path rule as the label-plus-icon tag.
            String pattern5 = "qqrp";
            foreach (String item in FindTags(html, pattern5))
            {
                String tag = item.ToString();
                String key = tag.Substring(pattern5.Length + 3).Replace("]]", "");
                builder.Replace(tag, String.Format("<img class=\"icon\" src=\"{1}{0}.png\"/>", key, ViewUtils.SelectedFontPath));
            }

            // Gesture text passes through Escape, while hint text below passes through Unescape.
            String pattern6 = "qbfp";
            foreach (String item in FindTags(html, pattern6))
            {
                String tag = item.ToString();
                String key = tag.Substring(pattern6.Length + 3).Replace("]]", "");
                builder.Replace(tag, "<span class=\"gesture\">" + ContentLoaders.Strings.Escape(key) + "</span>");
            }

            String pattern7 = "hhcp";
            foreach (String item in FindTags(html, pattern7))
            {
                String tag = item.ToString();
                String key = tag.Substring(pattern7.Length + 3).Replace("]]", "");
                builder.Replace(tag, "<span class=\"hint\">" + ContentLoaders.Strings.Unescape(key) + "</span>");
            }

            // Every tag type has been replaced by this point, so the browser receives the finished
            // page in a single load.
            browser.LoadHtml(builder.ToString());
        }

        private IEnumerable<String> FindTags(String text, String tagName)
        {
            // The lazy .+? stops each match at the first "]]". At least one character must follow
            // the colon, and a tag cannot span a line break. Distinct is needed because
            // StringBuilder.Replace already replaces every occurrence of a tag in one call.
            // tagName is inserted into the pattern without escaping.
            return Regex.Matches(text, String.Format("(\\[\\[{0}:.+?\\]\\])", tagName)).OfType<Match>().
                Select(match => match.Value).Distinct();
        }
    }
}
