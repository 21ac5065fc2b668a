using System;
using System.IO;

namespace DalraVel
{
    /// <summary>
    /// The android version of the document
    /// </summary>
    public class RootStore : StorageBase
    {
        #region Constructor
        /// <summary>
        /// Constructor of Document
        /// </summary>
        public RootStore(ResponseEntry entry, MediaKind mediaKind) : base(entry, mediaKind)
        {
            try
            {
                // The device root is only listed here; nothing below it is created or written by
                // this constructor.
                RootPath = "/";
                RootDirectory = new DirectoryInfo(RootPath);
            }
            catch (Exception ex)
            {
                // The failure is logged before rethrowing so the caller still sees the exception.
                ConsoleLogger.Log(ex.ToString());
                throw;
            }
        }
        #endregion
    }
}
