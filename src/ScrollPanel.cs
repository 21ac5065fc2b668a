/*
 * Scrolls in two directions by nesting a HorizontalScrollView inside a vertical ScrollView, with a
 * single content view inside the inner one. Each scroll change from either scroller raises
 * ScrollStateChanged with false and restarts a timer. When the timer ticks, it stops itself and
 * raises ScrollStateChanged with true, so listeners see a run of false events and then one true
 * once scrolling goes quiet. Touch is switched on or off for both scrollers together. Content must
 * be cleared with SetContent(null) before disposal, which otherwise throws.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace DalraVel
{
	public class ScrollPanel : HybridViewBase
	{
		#region ::::CUSTOM_LAYOUT::::
		public class VerticalScrollArea : ScrollView
		{
			/// <summary>
			/// When false, the scroller refuses to start gestures and never takes touches away from
			/// its children.
			/// </summary>
			public bool TouchEnabled;

			/// <summary>
			/// Starts with an empty delegate, so raising the event needs no null check.
			/// </summary>
			public event EventHandler<ScrollEventArgs> ScrollChanged = delegate { };

			public VerticalScrollArea (Context context) : base (context)
			{
				TouchEnabled = true;
			}
            
			protected override void OnScrollChanged (int l, int t, int oldl, int oldt)
			{
				base.OnScrollChanged (l, t, oldl, oldt);

				// True when the vertical offset did not move.
				bool sameY = t == oldt;
				ScrollChanged (this, new ScrollEventArgs (sameY));
			}

			public override bool OnTouchEvent (MotionEvent e)
			{
				bool handled;
				switch (e.Action)
				{
					case MotionEventActions.Down:
						// Returning false for Down makes Android send the rest of that gesture
						// elsewhere, so no drag or fling starts here.
						if (TouchEnabled)
						{
							handled = base.OnTouchEvent (e);
						}
						else
						{
							handled = false;
						}
						break;
					default:
						handled = base.OnTouchEvent (e);
						break;
				}
				return handled;
			}

			public override bool OnInterceptTouchEvent (MotionEvent e)
			{
				// Short-circuits, so a disabled scroller never asks the base class to intercept
				// and its children receive every touch.
				return TouchEnabled && base.OnInterceptTouchEvent (e);
			}
		}

		/// <summary>
		/// Same touch gating and scroll reporting as VerticalScrollArea, for the horizontal
		/// scroller.
		/// </summary>
		public class HorizontalScrollArea : HorizontalScrollView
		{
			public bool TouchEnabled;

			public event EventHandler<ScrollEventArgs> ScrollChanged = delegate { };

			public HorizontalScrollArea (Context context) : base (context)
			{
				TouchEnabled = true;
			}

			protected override void OnScrollChanged (int l, int t, int oldl, int oldt)
			{
				base.OnScrollChanged (l, t, oldl, oldt);

				bool sameY = t == oldt;
				ScrollChanged (this, new ScrollEventArgs (sameY));
			}

			public override bool OnTouchEvent (MotionEvent e)
			{
				bool handled;
				switch (e.Action)
				{
					case MotionEventActions.Down:
						if (TouchEnabled)
						{
							handled = base.OnTouchEvent (e);
						}
						else
						{
							handled = false;
						}
						break;
					default:
						handled = base.OnTouchEvent (e);
						break;
				}
				return handled;
			}

			public override bool OnInterceptTouchEvent (MotionEvent e)
			{
				return TouchEnabled && base.OnInterceptTouchEvent (e);
			}
		}
		#endregion





		#region ::::VAR::::
		private EventLog eventLog;

		private TimerNotifier timer;

		/// <summary>
		/// Sits between OuterScroll and the content; its only child is the content view, at index
		/// 0.
		/// </summary>
		private HorizontalScrollArea horizontalScroll;
		private HybridViewBase content;

		private bool disposed;



		public event EventHandler<ScrollEventArgs> ScrollStateChanged;




		public VerticalScrollArea OuterScroll {
			get {
				return nativeView as VerticalScrollArea;
			}
		}
		#endregion


		#region ::::INIT/DISPOSE::::
		public ScrollPanel (object context)
		{
			// Records which handlers are attached; the record is written to the debug log at
			// dispose.
			eventLog = new EventLog ();

			// View
			nativeView = new VerticalScrollArea ((Android.Content.Context)context);
			Initialize ((Android.Content.Context)context);

			horizontalScroll = new HorizontalScrollArea ((Android.Content.Context)context);
			horizontalScroll.SetX (0);
			horizontalScroll.SetY (0);
			OuterScroll.AddView (horizontalScroll);

			// Timer
			timer = new TimerNotifier ();

			// Runs after the timer exists, because it subscribes to the timer's tick.
			AttachEvents ();
		}

		public void SetContent (HybridViewBase view)
		{
			// just remove
			if (view == null)
			{
				if (content != null)
				{
					horizontalScroll.RemoveViewAt (0);
					content = null;
				}
				return;
			}

			ValidateName (this, view);

			// The scroller hosts one child, so earlier content goes first.
			SetContent (null);
			content = view;
			horizontalScroll.AddView (view.View);
		}

		public void SetBackground (Brush2 brush)
		{
			OuterScroll.SetBackgroundColor (ViewUtils.ToColor (brush));
		}

		public void SetBackground (NamedColor color)
		{
			OuterScroll.SetBackgroundColor (ViewUtils.ToColor (color));
		}

		public void SetHorizontalLock (bool locked, bool animated)
		{
		}

		public void SetVerticalLock (bool locked, bool animated)
		{
		}

		public void DisableTouch ()
		{
			OuterScroll.TouchEnabled = false;
			horizontalScroll.TouchEnabled = false;
		}

		public void EnableTouch ()
		{
			OuterScroll.TouchEnabled = true;
			horizontalScroll.TouchEnabled = true;
		}

		public void ClearState ()
		{
		}

		public override void OnMessage (InputEvent orientation)
		{
			base.OnMessage (orientation);
		}

		public void ScrollToY (double offset)
		{
			// Passes the inner scroller's current horizontal offset together with the new vertical
			// one.
			OuterScroll.ScrollTo ((int)GetScrollX (), (int)offset);
		}

		public void ScrollToX (double offset)
		{
			// Keeps the outer scroller's vertical offset as the y argument.
			horizontalScroll.ScrollTo ((int)offset, (int)GetScrollY ());
		}

		public double GetScrollY ()
		{
			return OuterScroll.ScrollY;
		}

		public double GetScrollX ()
		{
			return horizontalScroll.ScrollX;
		}

		public void SetScrollPosition (double x, double y, double zoom, Android.Views.View anchor)
		{
		}

		public void Stop ()
		{
		}
		#endregion


		#region ::::EVENTS::::
		private void AttachEvents ()
		{
			OuterScroll.ScrollChanged += OnVerticalScrollChanged;
			eventLog.Register ("frmn");

			horizontalScroll.ScrollChanged += OnHorizontalScrollChanged;
			eventLog.Register ("ffp");

			timer.Ticked += OnTimerTick;
			eventLog.Register ("hcn");
		}

		private void DetachEvents ()
		{
			OuterScroll.ScrollChanged -= OnVerticalScrollChanged;
			eventLog.Unregister ("frmn");

			horizontalScroll.ScrollChanged -= OnHorizontalScrollChanged;
			eventLog.Unregister ("ffp");

			if (timer != null)
			{
				timer.Ticked -= OnTimerTick;
				eventLog.Unregister ("hcn");
			}
		}

		private void OnTimerTick (object sender, EventArgs e)
		{
			// Stopped before raising, so each quiet period produces exactly one true event.
			timer.Stop ();

			if (ScrollStateChanged != null)
			{
				ScrollStateChanged (this, new ScrollEventArgs (true));
			}
		}

		private void OnVerticalScrollChanged (object sender, ScrollEventArgs e)
		{
			if (ScrollStateChanged != null)
			{
				// Each scroll step restarts the 2000 countdown, so the tick comes only after
				// scrolling pauses that long; with no subscribers the timer is never started.
				timer.Stop ();
				timer.Start (2000);

				ScrollStateChanged (this, new ScrollEventArgs (false));
			}
		}

		private void OnHorizontalScrollChanged (object sender, ScrollEventArgs e)
		{
			if (ScrollStateChanged != null)
			{
				timer.Stop ();
				timer.Start (2000);

				ScrollStateChanged (this, new ScrollEventArgs (false));
			}
		}
		#endregion








		#region ::::DISPOSE::::
		protected override void Dispose (bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				DetachEvents ();
				ConsoleLogger.Debug (eventLog.Dump ());

				// Timer
				if (timer != null)
				{
					timer.Stop ();
					timer.Dispose ();
					timer = null;
				}

				if (content != null)
				{
					// Callers must clear content with SetContent(null) before disposing; by the
					// time this throws, events and the timer are already released.
					throw new Exception ("qqpm.mllp:(mg != dfln)");
				}
			}

			disposed = true;
			base.Dispose (disposing);
		}
		#endregion
	}
}
