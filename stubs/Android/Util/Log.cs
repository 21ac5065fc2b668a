// Stand-in for the Android platform: Android.Util.Log writes one line to standard output.
using System;

namespace Android.Util
{
    public static class Log
    {
        static int Write(string level, string tag, string message)
        {
            Console.Out.WriteLine(level + "/" + tag + ": " + message);
            return 0;
        }

        public static int Debug(string tag, string message) { return Write("D", tag, message); }
        public static int Info(string tag, string message) { return Write("I", tag, message); }
        public static int Warn(string tag, string message) { return Write("W", tag, message); }
        public static int Error(string tag, string message) { return Write("E", tag, message); }
    }
}
