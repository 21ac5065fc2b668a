// Stand-in for the Android platform: Android.OS.Environment; the shared storage is the user's home folder on
// this machine, so the public folders are ~/Music, ~/Pictures and ~/Movies.
namespace Android.OS
{
    public static class Environment
    {
        public const string DirectoryMusic = "Music";
        public const string DirectoryPictures = "Pictures";
        public const string DirectoryMovies = "Movies";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            string home = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
            return new Java.IO.File(System.IO.Path.Combine(home, type));
        }
    }
}
