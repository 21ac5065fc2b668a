// Stand-in for the Android platform: Android.Webkit.WebView keeps what it is given to show (a URL or a page of
// data) and its history, and tells its client that a page started and finished through the UI loop (it fetches
// nothing from the network). It runs no script (a javascript: URL is answered with nothing) and
// lays its page out as lines of text, one per line of the page's source.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public enum ClientError
    {
        Unknown = -1,
        FileNotFound = -14,
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) { return false; }
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnLoadResource(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
    }

    public class WebView : ViewGroup
    {
        /// <summary>The height of one line of a page, in pixels.</summary>
        public const int LineHeight = 19;

        sealed class Page
        {
            public string Url;
            public string Data;
        }

        readonly List<Page> history = new List<Page>();
        int current = -1;
        WebViewClient client = new WebViewClient();

        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public float Scale { get { return 1f; } }
        public string Url { get { return current < 0 ? null : history[current].Url; } }
        public string OriginalUrl { get { return Url; } }
        /// <summary>The page's source: the data given (none for a URL).</summary>
        public string Data { get { return current < 0 ? null : history[current].Data; } }
        /// <summary>The page's height: a line of LineHeight pixels for each line of its source.</summary>
        public int ContentHeight { get { return Data == null ? 0 : Data.Split('\n').Length * LineHeight; } }
        public List<string> Scripts { get; } = new List<string>();

        /// <summary>Scrolls no further than the page's bottom edge.</summary>
        public override void ScrollTo(int x, int y)
        {
            int height = LayoutParameters == null ? 0 : LayoutParameters.Height;
            base.ScrollTo(Math.Max(0, x), Math.Max(0, Math.Min(y, ContentHeight - height)));
        }

        public void SetWebViewClient(WebViewClient client) { this.client = client ?? new WebViewClient(); }

        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)) { Scripts.Add(url); return; }
            Show(new Page { Url = url });
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Show(new Page { Url = historyUrl ?? baseUrl, Data = data });
        }

        public bool CanGoBack() { return current > 0; }
        public bool CanGoForward() { return current < history.Count - 1; }
        public void GoBack() { if (CanGoBack()) Open(current - 1); }
        public void GoForward() { if (CanGoForward()) Open(current + 1); }
        public void Reload() { if (current >= 0) Open(current); }
        public void StopLoading() { loading++; }

        int loading;

        void Show(Page page)
        {
            history.RemoveRange(current + 1, history.Count - current - 1);
            history.Add(page);
            Open(history.Count - 1);
        }

        void Open(int index)
        {
            current = index;
            var page = history[index];
            ScrollTo(0, 0);
            int token = ++loading;
            Application.PostDelayed(() =>
            {
                if (token != loading) return;
                client.OnPageStarted(this, page.Url, null);
                if (token == loading) client.OnPageFinished(this, page.Url);
            }, 0);
        }
    }
}
