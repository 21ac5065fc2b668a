// Stand-in for the Android platform: Android.Views.GestureDetector turns the touches handed to OnTouchEvent into
// gestures, with Android's timeouts and slop: down, scroll, fling, single tap up, long press (after 500 ms held
// still), and double tap or single tap confirmed (300 ms after the first tap's up). Timeouts run on the UI loop.
using System;

namespace Android.Views
{
    public class GestureDetector : Java.Lang.Object
    {
        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        public interface IOnDoubleTapListener
        {
            bool OnDoubleTap(MotionEvent e);
            bool OnDoubleTapEvent(MotionEvent e);
            bool OnSingleTapConfirmed(MotionEvent e);
        }

        const int LongPressTimeout = 500, DoubleTapTimeout = 300, TouchSlop = 8, MinimumFlingVelocity = 50;

        readonly IOnGestureListener listener;
        readonly IOnDoubleTapListener doubleTapListener;
        MotionEvent currentDown, previousUp;
        float lastX, lastY;
        bool stillDown, inLongPress, inTapRegion, isDoubleTapping, tapPending;
        int generation;

        public GestureDetector(IOnGestureListener listener)
        {
            this.listener = listener;
            doubleTapListener = listener as IOnDoubleTapListener;
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            bool handled = false;
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    int current = ++generation;
                    if (doubleTapListener != null && tapPending && previousUp != null && e.EventTime - previousUp.EventTime <= DoubleTapTimeout)
                    {
                        tapPending = false;
                        isDoubleTapping = true;
                        handled |= doubleTapListener.OnDoubleTap(currentDown);
                        handled |= doubleTapListener.OnDoubleTapEvent(e);
                    }
                    currentDown = e;
                    lastX = e.RawX; lastY = e.RawY;
                    stillDown = true; inLongPress = false; inTapRegion = true;
                    App.Application.PostDelayed(() =>
                    {
                        if (current != generation || !stillDown || !inTapRegion) return;
                        inLongPress = true;
                        tapPending = false;
                        listener.OnLongPress(currentDown);
                    }, LongPressTimeout);
                    handled |= listener.OnDown(e);
                    break;
                case MotionEventActions.Move:
                    if (inLongPress || currentDown == null) break;
                    float scrollX = lastX - e.RawX, scrollY = lastY - e.RawY;
                    if (isDoubleTapping)
                        handled |= doubleTapListener.OnDoubleTapEvent(e);
                    else if (inTapRegion)
                    {
                        float dx = e.RawX - currentDown.RawX, dy = e.RawY - currentDown.RawY;
                        if (dx * dx + dy * dy > TouchSlop * TouchSlop)
                        {
                            handled = listener.OnScroll(currentDown, e, scrollX, scrollY);
                            lastX = e.RawX; lastY = e.RawY;
                            inTapRegion = false;
                        }
                    }
                    else if (Math.Abs(scrollX) >= 1 || Math.Abs(scrollY) >= 1)
                    {
                        handled = listener.OnScroll(currentDown, e, scrollX, scrollY);
                        lastX = e.RawX; lastY = e.RawY;
                    }
                    break;
                case MotionEventActions.Up:
                    if (currentDown == null) break;
                    stillDown = false;
                    generation++;
                    if (isDoubleTapping)
                        handled |= doubleTapListener.OnDoubleTapEvent(e);
                    else if (inLongPress)
                        inLongPress = false;
                    else if (inTapRegion)
                    {
                        handled = listener.OnSingleTapUp(e);
                        if (doubleTapListener != null)
                        {
                            tapPending = true;
                            int tap = generation;
                            MotionEvent down = currentDown;
                            App.Application.PostDelayed(() =>
                            {
                                if (tap != generation || !tapPending) return;
                                tapPending = false;
                                doubleTapListener.OnSingleTapConfirmed(down);
                            }, DoubleTapTimeout);
                        }
                    }
                    else
                    {
                        float seconds = Math.Max(1, e.EventTime - currentDown.EventTime) / 1000f;
                        float velocityX = (e.RawX - currentDown.RawX) / seconds, velocityY = (e.RawY - currentDown.RawY) / seconds;
                        if (Math.Abs(velocityX) > MinimumFlingVelocity || Math.Abs(velocityY) > MinimumFlingVelocity)
                            handled = listener.OnFling(currentDown, e, velocityX, velocityY);
                    }
                    isDoubleTapping = false;
                    previousUp = e;
                    break;
                case MotionEventActions.Cancel:
                    generation++;
                    stillDown = inLongPress = isDoubleTapping = tapPending = false;
                    break;
            }
            return handled;
        }
    }
}
