using System;
using System.IO;

namespace DalraVel
{
    /// <summary>
    /// The android version of the public folder
    /// </summary>
    public class MediaFolderStore : StorageBase
    {
        #region Constructor

        /// <summary>
        /// Constructor of the android version of the public folder
        /// </summary>
        public MediaFolderStore(ResponseEntry entry, MediaKind mediaKind) : base(entry, mediaKind)
        {
            try
            {
                // Only audio, image and video set a path; any other kind leaves RootPath at
                // whatever the base class holds, and a null path makes the DirectoryInfo below
                // throw.
                switch (mediaKind)
                {
                    case MediaKind.Audio:
                        // These shared folders live on external storage and may not exist yet;
                        // DirectoryInfo does not create them.
                        RootPath = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryMusic).Path;
                        break;
                    case MediaKind.Image:
                        RootPath = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).Path;
                        break;
                    case MediaKind.Video:
                        RootPath = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryMovies).Path;
                        break;
                }
                
                RootDirectory = new DirectoryInfo(RootPath);
            }
            catch (Exception ex)
            {
                // Errors are logged and then rethrown, so a failed store is never handed back half
                // built.
                ConsoleLogger.Log(ex.ToString());
                throw;
            }
        }
        #endregion
    }
}
