// Stand-in for the Android platform: Android.Widget.ScrollView and HorizontalScrollView; a drag handed to
// OnTouchEvent scrolls the content along the view's axis, and every change of offset calls OnScrollChanged.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class ScrollView : FrameLayout
    {
        float last;

        public ScrollView(Context context) : base(context) { }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Move) ScrollTo(ScrollX, System.Math.Max(0, ScrollY + (int)(last - e.RawY)));
            last = e.RawY;
            return e.Action != MotionEventActions.Cancel;
        }

        public override bool OnInterceptTouchEvent(MotionEvent e) { return e.Action == MotionEventActions.Move; }
    }

    public class HorizontalScrollView : FrameLayout
    {
        float last;

        public HorizontalScrollView(Context context) : base(context) { }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Move) ScrollTo(System.Math.Max(0, ScrollX + (int)(last - e.RawX)), ScrollY);
            last = e.RawX;
            return e.Action != MotionEventActions.Cancel;
        }

        public override bool OnInterceptTouchEvent(MotionEvent e) { return e.Action == MotionEventActions.Move; }
    }
}
