using Android;
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;

namespace DalraVel
{
    /// <summary>
    /// Isolatedstoragefactory for the Android part. Read the Xamarin documentation for more information about what Android and Windows 10 can do.
    /// https://developer.xamarin.com/guides/cross-platform/application_fundamentals/backup/
    /// It is also possible to write the code for reading, writing and deleting your files in the Android part.
    /// Of course it is then necessary to create the class, write the methods and use the Xamarin dependency service.
    /// </summary>
   public class TextFiles
    {
        #region private fields
        /// <summary>
        /// Path where the files are stored in
        /// </summary>
        private static string filesPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        #endregion

        #region public/private methods
        /// <summary>
        /// Will read our JSON data
        /// </summary>
        /// <param name="path">the path</param>
        /// <param name="context">the object</param>
        /// <returns>a string</returns>
        public static async Task<string> ReadAssetTextAsync(string path, object context)
        {
            var content = string.Empty;
            // The context must be an Android Context; any other object makes the cast yield null
            // and the call throws before anything is read.
            using (var streamReader = new StreamReader((context as Context).Assets.Open(path)))
            {
                // The asset is read synchronously, so the caller's thread blocks for the whole
                // read.
                content = streamReader.ReadToEnd();
            }

            // This empty task does no work; the method still returns only after the synchronous
            // read above.
            await Task.Factory.StartNew(
                () =>
                {
                });

            return content;
        }

        /// <summary>
        /// Writes our content to the file
        /// </summary>
        /// <param name="content">the content</param>
        /// <param name="path">The path</param>
        public static void WriteText(string content, string path)
        {
            // Write failures are logged and swallowed, so callers get no signal that the file was
            // not saved.
            try
            {
                // An existing file is overwritten. If path is absolute, Path.Combine returns it
                // unchanged and the file lands outside the documents folder.
                File.WriteAllText(Path.Combine(filesPath, path), content);
            }
            catch (Exception ex)
            {
                ConsoleLogger.Log(ex.ToString());
            }
        }

        #endregion



    }
}
