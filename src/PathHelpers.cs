using System;

namespace DalraVel
{
    /// <summary>
    /// Сlass for work with file system.
    /// </summary>
    public static class PathHelpers
    {
        /// <summary>
        /// Получить имя директории
        /// </summary>
        public static string GetDirectory(string path)
        {
            // Each getter resolves the path through the session context before splitting it.
            return System.IO.Path.GetDirectoryName(SessionState.Context.ResolvePath(path));
        }
        /// <summary>
        /// Get filename
        /// </summary>
        public static string GetFileName(string path)
        {
            return System.IO.Path.GetFileName(SessionState.Context.ResolvePath(path));
        }
        /// <summary>
        /// Get filename without extension
        /// </summary>
        public static string GetFileNameWithoutExtension(string path)
        {
            return System.IO.Path.GetFileNameWithoutExtension(SessionState.Context.ResolvePath(path));
        }
        public static string GetExtension(string path)
        {
            return System.IO.Path.GetExtension(SessionState.Context.ResolvePath(path));
        }
        /// <summary>
        /// Remove all forbidden characters (in windows) from a file name.
        /// </summary>
        public static string SanitizeFileName(string fileName)
        {
            string invalidChars = System.Text.RegularExpressions.Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()));
            // The first alternative turns trailing dots, with any invalid characters before them,
            // into one underscore. The second turns each run of invalid characters into one. The
            // character set depends on the running platform. Under Windows rules, "a:b." becomes
            // "a_b_".
            string pattern = string.Format("([{0}]*\\.+$)|([{0}]+)", invalidChars);

            return System.Text.RegularExpressions.Regex.Replace(fileName, pattern, "_");
        }
        /// <summary>
        /// Изменить имя файла
        /// </summary>
        public static string GetNumberedFileName(string fileName, int number)
        {
            // Any directory part is dropped, so ("docs\report.txt", 3) gives "report (3).txt".
            return string.Format("{0} ({1}){2}",
                System.IO.Path.GetFileNameWithoutExtension(fileName), //Filename without extension                                    
                number,
                System.IO.Path.GetExtension(fileName) //Extension
            );
        }
        /// <summary>
        /// Comine directory path and filename
        /// </summary>
        public static string CombinePath(string directory, string fileName)
        {            
            return System.IO.Path.Combine(directory, fileName);
        }
    }
}
