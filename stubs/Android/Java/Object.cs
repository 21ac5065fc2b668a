// Stand-in for the Android platform: Java.Lang.Object, the base of every platform object, and the boxed Float.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose() { IsDisposed = true; }

        public static explicit operator double(Object value) { return ((Float)value).FloatValue(); }
    }

    public sealed class Float : Object
    {
        readonly float value;

        public Float(float value) { this.value = value; }

        public float FloatValue() { return value; }
    }
}
