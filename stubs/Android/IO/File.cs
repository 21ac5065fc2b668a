// Stand-in for the Android platform: Java.IO.File, a path on this machine.
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }

        public string Path { get; }
    }
}
