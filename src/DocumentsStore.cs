using System;
using System.IO;

namespace DalraVel
{
    /// <summary>
    /// The Android version of Phone
    /// </summary>
    public class DocumentsStore : StorageBase
    {
        #region Constructor

        /// <summary>
        /// Creates the Android phone
        /// </summary>
        public DocumentsStore(ResponseEntry entry, MediaKind mediaKind) : base(entry, mediaKind)
        {
            // On Android the MyDocuments special folder maps to a folder inside the app's own
            // storage, so this store never reaches shared files.
            RootPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            RootDirectory = new DirectoryInfo(RootPath);
        }
        #endregion

    }
}
