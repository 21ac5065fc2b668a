// Stand-in for the Android platform: Android.Views.View and ViewGroup keep what is set on them and hand it back.
// A touch reaches a view only through DispatchTouchEvent: the listener set on it first, then OnTouchEvent.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = -2147483648,
    }

    public interface IViewParent
    {
    }

    public class View : Java.Lang.Object
    {
        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public static class MeasureSpec
        {
            const int ModeMask = -1073741824;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) { return (size & ~ModeMask) | ((int)mode & ModeMask); }

            public static MeasureSpecMode GetMode(int measureSpec) { return (MeasureSpecMode)(measureSpec & ModeMask); }

            public static int GetSize(int measureSpec) { return measureSpec & ~ModeMask; }
        }

        float x, y;
        IOnTouchListener touchListener;

        public View(Context context) { Context = context; }

        public Context Context { get; }

        public IViewParent Parent { get; internal set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        /// <summary>The laid-out size: the exact size of the layout parameters (no layout pass runs here).</summary>
        public int Width { get { return LayoutParameters == null ? 0 : Math.Max(0, LayoutParameters.Width); } }
        public int Height { get { return LayoutParameters == null ? 0 : Math.Max(0, LayoutParameters.Height); } }

        public float GetX() { return x; }
        public void SetX(float value) { x = value; }
        public float GetY() { return y; }
        public void SetY(float value) { y = value; }

        public ViewStates Visibility { get; set; } = ViewStates.Visible;
        public float Alpha { get; set; } = 1f;
        public bool Enabled { get; set; } = true;
        public float Rotation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public Rect ClipBounds { get; set; }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
        }

        public Drawable Background { get; private set; }

        public void SetBackgroundDrawable(Drawable drawable) { Background = drawable; }

        public virtual void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }

        public int ScrollX { get; private set; }
        public int ScrollY { get; private set; }

        public virtual void ScrollTo(int x, int y)
        {
            int oldX = ScrollX, oldY = ScrollY;
            if (oldX == x && oldY == y) return;
            ScrollX = x; ScrollY = y;
            OnScrollChanged(x, y, oldX, oldY);
        }

        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt) { }

        public void SetOnTouchListener(IOnTouchListener listener) { touchListener = listener; }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && Enabled && touchListener.OnTouch(this, e)) return true;
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e) { return false; }

        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) { OnMeasure(widthMeasureSpec, heightMeasureSpec); }

        /// <summary>Without content a view measures to its exact specs, else 0.</summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(Resolve(0, widthMeasureSpec), Resolve(0, heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight;
        }

        /// <summary>The wanted size, bounded as the spec says.</summary>
        protected static int Resolve(int wanted, int measureSpec)
        {
            int size = MeasureSpec.GetSize(measureSpec);
            switch (MeasureSpec.GetMode(measureSpec))
            {
                case MeasureSpecMode.Exactly: return size;
                case MeasureSpecMode.AtMost: return Math.Min(wanted, size);
                default: return wanted;
            }
        }

        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
    }

    public class ViewGroup : View, IViewParent
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount { get { return children.Count; } }

        public View GetChildAt(int index) { return index >= 0 && index < children.Count ? children[index] : null; }

        public int IndexOfChild(View child) { return children.IndexOf(child); }

        public void AddView(View child) { AddView(child, -1); }

        /// <summary>
        /// A view has one parent: adding a view that already has one throws, as on Android. A child without
        /// layout parameters gets this group's default ones.
        /// </summary>
        public void AddView(View child, int index)
        {
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            if (child.LayoutParameters == null) child.LayoutParameters = GenerateDefaultLayoutParams();
            if (index < 0) children.Add(child); else children.Insert(index, child);
            child.Parent = this;
        }

        public void RemoveView(View child)
        {
            if (children.Remove(child)) child.Parent = null;
        }

        public void RemoveViewAt(int index)
        {
            View child = children[index];
            children.RemoveAt(index);
            child.Parent = null;
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent e) { return false; }

        protected virtual LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent); }
    }
}
