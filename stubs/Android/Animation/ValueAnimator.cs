// Stand-in for the Android platform: Android.Animation.ValueAnimator runs on the UI loop, one frame each 16 ms,
// with Android's default accelerate-decelerate curve, and ends on the last value.
using System;

namespace Android.Animation
{
    public class ValueAnimator : Java.Lang.Object
    {
        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }

            public ValueAnimator Animation { get; }
        }

        float from, to;
        DateTime started;

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public long Duration { get; private set; } = 300;
        public bool IsRunning { get; private set; }
        public Java.Lang.Object AnimatedValue { get; private set; }

        public static ValueAnimator OfFloat(params float[] values)
        {
            return new ValueAnimator { from = values[0], to = values[values.Length - 1], AnimatedValue = new Java.Lang.Float(values[0]) };
        }

        public ValueAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public void Start()
        {
            IsRunning = true;
            started = DateTime.UtcNow;
            App.Application.PostDelayed(Frame, 0);
        }

        void Frame()
        {
            double t = Duration <= 0 ? 1 : Math.Min(1, (DateTime.UtcNow - started).TotalMilliseconds / Duration);
            double eased = Math.Cos((t + 1) * Math.PI) / 2 + 0.5;
            AnimatedValue = new Java.Lang.Float(t >= 1 ? to : (float)(from + (to - from) * eased));
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
            if (t < 1) App.Application.PostDelayed(Frame, 16);
            else IsRunning = false;
        }
    }
}
