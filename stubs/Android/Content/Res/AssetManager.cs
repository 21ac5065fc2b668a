// Stand-in for the Android platform: Android.Content.Res.AssetManager reads the app's assets from the
// Assets/ folder at the repository root (the nearest Assets/ above the running program).
using System.IO;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        static string root;

        static string Root
        {
            get
            {
                if (root != null) return root;
                for (var dir = new DirectoryInfo(System.AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                {
                    string candidate = Path.Combine(dir.FullName, "Assets");
                    if (Directory.Exists(candidate)) return root = candidate;
                }
                throw new DirectoryNotFoundException("Assets");
            }
        }

        /// <summary>Opens an asset by its path inside Assets/; a missing asset throws FileNotFoundException.</summary>
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(Root, fileName));
        }
    }
}
