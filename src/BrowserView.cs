/*
 * Wraps an Android WebView in a FrameLayout and exposes navigation, loading, scrolling, text
 * sizing and touch control to the rest of the app. PageClient and TouchWebView turn WebViewClient
 * callbacks and raw touch and scroll input into events, which BrowserView relays as its own
 * PageStarted, PageFinished, ReceivedError, ScrollChanged and TouchStarted. LoadUrl and
 * LoadContentAsync store a pending scroll percentage and text scale. When the page finishes
 * loading, the handler applies them with javascript: URLs and clears the scroll request. Every
 * subscription made in RegisterEvents is paired with a record in an EventLog, whose dump is logged
 * on dispose.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.OS;

namespace DalraVel
{
	public class BrowserView : HybridViewBase
	{

		/// <summary>
		/// Forwards page lifecycle callbacks as plain events that carry no URL or error details.
		/// Each event is raised after the base implementation runs.
		/// </summary>
		public class PageClient : WebViewClient
		{
			public event EventHandler<EventArgs> PageStarted;
			public event EventHandler<EventArgs> ReceivedError;
			public event EventHandler<EventArgs> PageFinished;
			
			/// <summary>
			/// Loading the URL into the same view and returning true keeps link navigation inside
			/// this WebView instead of handing it to another app.
			/// </summary>
			public override bool ShouldOverrideUrlLoading (WebView view, string url)
			{
                view.LoadUrl(url);
				return true;
			}
			
			public override void OnPageStarted (WebView view, string url, Android.Graphics.Bitmap favicon)
			{
				base.OnPageStarted (view, url, favicon);
				if (PageStarted != null) {
					PageStarted (this, new EventArgs ());
				}
			}
			
			public override void OnPageFinished (WebView view, string url)
			{
				base.OnPageFinished (view, url);
				if (PageFinished != null) {
					PageFinished (this, new EventArgs ());
				}
			}

            public override void OnLoadResource(WebView view, string url)
			{
                base.OnLoadResource(view, url);
			}
			
			public override void OnReceivedError (WebView view, ClientError errorCode, string description, string failingUrl)
			{
				base.OnReceivedError (view, errorCode, description, failingUrl);
				if (ReceivedError != null) {
					ReceivedError (this, new EventArgs ());
				}
			}
		}

		/// <summary>
		/// WebView subclass that can refuse gestures while TouchEnabled is false, and that reports
		/// touch-downs and scroll changes.
		/// </summary>
		public class TouchWebView : WebView
		{
			public bool TouchEnabled;
			public event EventHandler<ScrollEventArgs> Scrolled;
			public event EventHandler<EventArgs> Touched;
			
			public TouchWebView (Context context) : base(context)
			{
				TouchEnabled = true;
			}
			
			protected override void OnScrollChanged (int l, int t, int oldl, int oldt)
			{
				base.OnScrollChanged (l, t, oldl, oldt);
				if (Scrolled != null) {
					// True when the vertical offset did not change, as in a purely horizontal
					// scroll; BrowserView's handler ignores this flag.
					bool reached = ((t ==oldt));
					Scrolled (this, new ScrollEventArgs (reached));
				}
			}
			
			public override bool OnTouchEvent (MotionEvent e)
			{
				bool res;
                // Only the Down action is gated. When touch is disabled, returning false for Down
                // means the WebView does not claim the gesture, so the rest of it is not delivered
                // here. Touched fires on every Down, enabled or not.
                if (e.Action == MotionEventActions.Down)
                {
                    if (TouchEnabled)
                    {
                        res = base.OnTouchEvent(e);
                    }
                    else
                    {
                        res = false;
                    }
                    if (Touched != null)
                    {
                        Touched(this, new EventArgs());
                    }
                }
                else
                {
					res = base.OnTouchEvent (e);
				}
				return res;
			}
			
			public override bool OnInterceptTouchEvent (MotionEvent ev)
			{
				// With touch disabled the base call is skipped and nothing is intercepted.
				return (TouchEnabled && base.OnInterceptTouchEvent(ev));
			}
			
		}

		/// <summary>
		/// Records the name of each handler as it is registered and unregistered; Dispose writes
		/// its dump to ConsoleLogger.
		/// </summary>
		private EventLog dispatcher;

        private PageClient wvClient;
        private TouchWebView wview;
		/// <summary>
		/// Pending scroll target as a percentage of page height. wvClient_PageLoaded applies it
		/// only when greater than 0, then clears it.
		/// </summary>
		private double requestPercent;
		/// <summary>
		/// Pending text size percentage, where 0 leaves the page's own size. Unlike requestPercent
		/// it is not cleared, so it is reapplied on every page finish while nonzero.
		/// </summary>
		private double scale;
		private bool disposed;

		public event EventHandler<EventArgs> PageStarted;
		public event EventHandler<EventArgs> ReceivedError;
		public event EventHandler<EventArgs> PageFinished;
		public event EventHandler<EventArgs> ScrollChanged;
		public event EventHandler<EventArgs> TouchStarted;

        public Point ScrollOffset
        {
            get
            {
                return new Point(wview.ScrollX, wview.ScrollY);
            }
        }
			
		public int ScaledContentHeight
		{
			get {
                // ContentHeight is in CSS pixels, and multiplying by the scale gives screen
                // pixels. For example, 2000 at scale 1.5 gives 3000, truncated to an int.
                return (int)(wview.ContentHeight * wview.Scale);
			}
		}

        public double ZoomLevel
		{
			get;
			private set;
		}
		
		public FrameLayout Container {
			get { return base.View as FrameLayout; }
		}
			
		#region Constructor
			
		public BrowserView(Object context)
		{
			dispatcher = new EventLog();
			nativeView = new FrameLayout ((Context)context);
			Initialize ((Context)context);
			// The client must exist before CreateNewWebView attaches it to the new view, and
			// handlers are registered only after both objects exist.
			wvClient = new PageClient ();
			ZoomLevel = 1.0;
			CreateNewWebView ();
			RegisterEvents();
		}
		#endregion
			
		#region Public methods
		public Bounds GetCurrentDocument()
		{
			return null;
		}
        /// <summary>
        /// Asks the webView to go back to the last loaded page (subview)
        /// </summary>
        public void GoBackIfPossible()
        {
            if (wview.CanGoBack())
            {
                wview.GoBack();
            }
		}
        /// <summary>
        /// Asks the webView to go forward one page (subview)
        /// </summary>
        public void GoForwardIfPossible()
        {
            if (wview.CanGoForward())
            {
                wview.GoForward();
            }
		}
        /// <summary>
        /// Returns true if the webView has a page to go back to
        /// </summary>
        public bool CanGoBack()
		{
            return wview.CanGoBack();
		}
        /// <summary>
        /// Returns true if the webView can go forward one page
        /// </summary>
        public bool CanGoForward()
        {
            return wview.CanGoForward();
        }
        /// <summary>
        /// Reloads the currently displayed page only
        /// </summary>        
        public void Reload()
		{
            wview.Reload();
		}
        /// <summary>
        /// Stops loading the currently displayed page
        /// </summary>
        public void StopLoading()
        {
            wview.StopLoading();
        }
        /// <summary>
        /// Displays the given Html string
        /// </summary>
        public void LoadHtml(string html)
        {
            // Relative references in the HTML resolve against the asset Icons folder; no history
            // URL is recorded.
            wview.LoadDataWithBaseURL("file:///android_asset/Icons/", html, "text/html", "utf-8", null);
        }
        /// <summary>
        /// Loads a specified page in the WebView controller
        /// </summary>
        /// <param name="uri">Address of the webpage to load</param>
        /// <param name="reqPercent">Position the view at: This is the percentage down the page that the control will position the view (0-100)</param>
        /// <param name="textScale">Text size percentage, 0 leaves the page's text size</param>
        public void LoadUrl(string uri, double reqPercent, double textScale)
        {
            if (!uri.ToLower().StartsWith("http://") && !uri.ToLower().StartsWith("https://"))
            {
                uri = "http://" + uri;
            }
            wview.Settings.JavaScriptEnabled = true;
            // Stored for wvClient_PageLoaded, which applies both values once this load finishes.
            requestPercent = reqPercent;
            scale = textScale;
			wview.LoadUrl(uri);
		}
        /// <summary>
        /// Loads the given document in a new WebView
        /// </summary>
        /// <param name="fileRef">Document reference</param>
        /// <param name="reqPercent">Position the view at: This is the percentage down the page that the control will position the view (0-100)</param>
        /// <param name="textScale">Text size percentage, 0 leaves the page's text size</param>
        public async Task LoadContentAsync(ContentSource fileRef, double reqPercent, double textScale)
		{
			// The old WebView's handlers are removed before it is disposed. The same wvClient is
			// reused, so skipping this would subscribe the client handlers twice and relay each
			// page event twice.
			DeregisterEvents ();
            ((ViewGroup)Container).RemoveView(wview);
            ((Java.Lang.Object)wview).Dispose();
			CreateNewWebView();
			// The replacement view starts at 0x0, so it is sized from the container's current
			// measured width and height.
			SetWidth(Container.Width);
			SetHeight(Container.Height);
			RegisterEvents();
            // Cleared while the HTML is produced, so a page finish during the await does not apply
            // them. The requested values are set just before the load starts.
            requestPercent = 0;
            scale = 0;
            // Backslashes in the document name become forward slashes before it is combined with
            // the storage root path.
            String filename = ViewUtils.NormalizePath(fileRef.DocumentName);

            String contentFile = ViewUtils.CreateHandler(fileRef.Storage, fileRef.Kind).RootPath;

            String htmlFilePath = Path.Combine(contentFile, filename);
            string html = await ContentLoaders.ComManager.TransformDocContentsIntoHtmlData(fileRef);
            requestPercent = reqPercent;
            scale = textScale;
            // The document's own folder, with a trailing slash, is the base, so relative paths in
            // the HTML resolve next to the file.
            wview.LoadDataWithBaseURL("file://" + Path.GetDirectoryName(htmlFilePath) + "/", html, "text/html", "utf-8", null);
		}
        /// <summary>
        /// Returns the current URL
        /// </summary>
        public string LoadedUrl
        {
            get
            {
                return wview.OriginalUrl;
            }
		}
        /// <summary>
        /// Stops touches from reaching the page
        /// </summary>
        public void DisableTouch()
        {
            wview.TouchEnabled = false;
        }
        /// <summary>
        /// Lets touches reach the page again
        /// </summary>
        public void EnableTouch()
        {
            wview.TouchEnabled = true;
        } 
		
		/// <summary>
		/// The await on a completed task adds no delay; the scroll happens synchronously before the
		/// task is returned.
		/// </summary>
		public async Task ScrollToTop ()
        {
            wview.ScrollTo(0, 0);
			await Task.FromResult (true);
		}
		
		public async Task ScrollToBottom()
        {
            // Uses the full scaled content height as the y offset.
            wview.ScrollTo(0, ScaledContentHeight);
			await Task.FromResult(true);
		}
		
		public async Task ScrollToAsync(int x, int y)
        {
            wview.ScrollTo(x, y);
			await Task.FromResult(true);
		}
		
		public async Task ScrollToXAsync(int percx)
        {
            // The value is used as the x pixel offset, and y is reset to 0.
            wview.ScrollTo(percx, 0);
			await Task.FromResult (true);
		}
		
		public async Task ScrollToYAsync(int y)
        {
            wview.ScrollTo(0, y);
			await Task.FromResult (true);
		}
		
		public async Task ScrollToPercentAsync(double p)
		{
			// p is a percentage, not a fraction: a scaled height of 3000 with p of 25 gives y =
			// 750.
			int y = (int)(ScaledContentHeight * p / 100);
			await ScrollToYAsync(y);
		}
		
		public async Task YieldToUi()
		{
			// Returns an already completed task, so awaiting it continues synchronously.
			await Task.FromResult(true);
		}
		/// <summary>
		/// Changes the text size and returns the new text size percentage
		/// </summary>
		/// <returns>The new text size percentage.</returns>
		/// <param name="newSize">Text size percentage</param>
        public async Task<double> SetFontScale(double newSize)
		{
			double old = scale;

            try
            {
                scale = newSize;
                // The script sets the body font size as an integer percentage, so newSize 125.7
                // becomes '125%'. Only exceptions thrown by LoadUrl itself are caught; script
                // errors inside the page are not seen here.
                wview.LoadUrl(String.Format("javascript:document.body.style.fontSize = '{0}%';", (int)scale));
            }
            catch
            {
                // On failure the previous scale is restored and reapplied. A second failure is
                // swallowed, and the method then returns the old scale.
                scale = old;
                try
                {
                    wview.LoadUrl(String.Format("javascript:document.body.style.fontSize = '{0}%';", (int)scale));
                }
                catch
                {}
            }
			await Task.FromResult(true);
            return scale;
        }

		#endregion

		#region Frame
        protected override void OnWidthChanged()
        {
			base.OnWidthChanged ();
            // Copies the container's layout width unchanged, including the MATCH_PARENT or
            // WRAP_CONTENT constants if those are set.
            SetWidth(Container.LayoutParameters.Width);
		}
		
		protected override void OnHeightChanged ()
		{
			base.OnHeightChanged ();
            SetHeight(Container.LayoutParameters.Height);
		}

		#endregion
		
		/// <summary>
		/// Each subscription is paired with a dispatcher record under the handler's name.
		/// DeregisterEvents undoes the same five pairs and must run before wview is replaced or
		/// disposed.
		/// </summary>
		private void RegisterEvents()
		{
            wview.Touched += wview_ManuallyTouched;
            dispatcher.Register("wview_ManuallyTouched");
            wview.Scrolled += wview_ReachedLimitScrollingHome;
            dispatcher.Register("wview_ReachedLimitScrollingHome");
            
            wvClient.PageStarted += wvClient_PageStarted;
            dispatcher.Register("wvClient_PageStarted");
            wvClient.PageFinished += wvClient_PageLoaded;
            dispatcher.Register("wvClient_PageLoaded");
            wvClient.ReceivedError += wvClient_PageLoadError;
            dispatcher.Register("wvClient_PageLoadError");
        }
		
		private void DeregisterEvents()
        {
            wview.Touched -= wview_ManuallyTouched;
            dispatcher.Unregister("wview_ManuallyTouched");

            wvClient.PageStarted -= wvClient_PageStarted;
            dispatcher.Unregister("wvClient_PageStarted");

            wvClient.PageFinished -= wvClient_PageLoaded;
            dispatcher.Unregister("wvClient_PageLoaded");

            wvClient.ReceivedError -= wvClient_PageLoadError;
            dispatcher.Unregister("wvClient_PageLoadError");

            wview.Scrolled -= wview_ReachedLimitScrollingHome;
            dispatcher.Unregister("wview_ReachedLimitScrollingHome");
        }

        void wvClient_PageLoadError(object sender, EventArgs e)
        {
			// Clearing here means a later page finish for the failed load does not scroll.
			requestPercent = 0; // dont trigger at load
			if (ReceivedError != null) {
				ReceivedError (this, new EventArgs ());
			}
		}

        /// <summary>
        /// As an async void handler, any exception it throws cannot be observed by whoever raised
        /// the event. It applies the font scale first, then the scroll, then raises PageFinished.
        /// </summary>
        async void wvClient_PageLoaded(object sender, EventArgs e)
        {
            if (scale != 0)
            {
                await SetFontScale(scale);
            }
            if (requestPercent > 0)
            {
                // Expands to Math.max over document.body and document.documentElement, each with
                // scrollHeight, offsetHeight and clientHeight, taking the tallest of the six
                // measures.
                string scrollHeight = String.Format("Math.max({0}{1}{3},{0}{1}{4},{0}{1}{5},{0}{2}{3},{0}{2}{4},{0}{2}{5})", "document.", "body.", "documentElement.", "scrollHeight", "offsetHeight", "clientHeight");
                // The decimal separator is forced to a dot, because cultures that format 12.5 as
                // 12,5 would otherwise break the number in the script. The result is
                // window.scrollTo(0, height*12.5/100).
                wview.LoadUrl(String.Format("javascript:window.scrollTo(0,{0}*{1}/100);", scrollHeight, requestPercent.ToString().Replace(",", ".")));
                requestPercent = 0; // dont trigger at 2nd load
            }
            if (PageFinished != null)
            {
                PageFinished(this, new EventArgs());
            }
        }

        void wvClient_PageStarted(object sender, EventArgs e)
        {
			if (PageStarted != null) {
				PageStarted (this, new EventArgs());
			}
		}

		void wview_ReachedLimitScrollingHome (object sender, ScrollEventArgs e)
		{
			if (ScrollChanged != null)
				ScrollChanged (this, new EventArgs());
		}

        void wview_ManuallyTouched(object sender, EventArgs e)
        {
            if (TouchStarted != null)
                TouchStarted(this, new EventArgs());
        }

		private void CreateNewWebView()
		{
            wview = new TouchWebView(context);
            // Starts at 0x0; the real size comes later from SetWidth and SetHeight.
            wview.LayoutParameters = new ViewGroup.LayoutParams(0,0);
            wview.SetX(0);
            wview.SetY(0);
            Container.AddView(wview);
            wview.Visibility = ViewStates.Visible;
            wview.SetWebViewClient(wvClient);
            // JavaScript must stay enabled for the javascript: URLs used by SetFontScale and
            // wvClient_PageLoaded.
            wview.Settings.JavaScriptEnabled = true;
		}

		private void SetWidth(double width)
		{
            // The parameters object is assigned back after the change so the view lays itself out
            // at the new size. The double is truncated, so 720.9 becomes 720.
            ViewGroup.LayoutParams layoutParams = wview.LayoutParameters;
            layoutParams.Width = (int)width;
            wview.LayoutParameters = layoutParams;
		}

		private void SetHeight(double height)
		{
            ViewGroup.LayoutParams layoutParams = wview.LayoutParameters;
            layoutParams.Height = (int)height;
            wview.LayoutParameters = layoutParams;
		}
		
		protected override void Dispose (bool disposing)
		{
			// Repeated calls return immediately. Managed cleanup runs only when disposing is true,
			// but the flag is set either way.
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				DeregisterEvents();
                ConsoleLogger.Log(dispatcher.Dump());
                Container.RemoveView(wview);
                ((Java.Lang.Object)wview).Dispose();
                wview = null;
			}
			disposed = true;
			base.Dispose (disposing);
		}
	}
}
