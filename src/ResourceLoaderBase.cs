using System.IO;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace DalraVel
{
    /// <summary>
    /// Base for loaders that fetch one text resource through an injected storage client, with a
    /// Command value selecting which file is read.
    /// </summary>
    public abstract class ResourceLoaderBase
    {
        #region Protected Fields
        protected IStorageClient loader;
        protected Command resourceKey;
        #endregion

        #region Constructors
        /// <summary>
        /// Both arguments are stored unchanged and neither is checked for null, so a missing client
        /// only fails when ReadTextAsync calls it.
        /// </summary>
        protected ResourceLoaderBase(Command backupType, IStorageClient fileService)
        {
            resourceKey = backupType;
            loader = fileService;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Maps a language code to that language's display name. Matching is exact and
        /// case-sensitive, so "EN" or null fall through to the default.
        /// </summary>
        protected string GetLanguageName(string language)
        {
            switch (language)
            {
                case "ar":
                    {
                        return "عربي";
                    }
                case "bg":
                    {
                        return "български";
                    }
                case "de":
                    {
                        return "deutsch";
                    }
                case "en":
                    {
                        return "english";
                    }
                case "es":
                    {
                        return "español";
                    }
                case "fr":
                    {
                        return "français";
                    }
                case "hi":
                // "dgqn" shares the Hindi result with "hi".
                case "dgqn":
                    {
                        return "हिन्दी";
                    }
                case "it":
                    {
                        return "italiana";
                    }
                case "ja":
                    {
                        return "日本語";
                    }
                case "zh":
                    {
                        return "中文";
                    }
                case "pt":
                    {
                        return "portugese";
                    }
                case "ro":
                    {
                        return "română";
                    }
                case "ru":
                    {
                        return "русский";
                    }
                // Unknown codes yield an empty string rather than an exception, so callers must
                // treat "" as not found.
                default:
                    {
                        return "";
                    }
            }
        } 
        #endregion

        #region Public Methods
        /// <summary>
        /// Joins SessionState.LastPath with the file name derived from resourceKey, then returns
        /// whatever text the storage client yields for that path.
        /// </summary>
        public async Task<string> ReadTextAsync()
        {
            var fileContents = string.Empty;
            // SessionState.LastPath must be set first, because Path.Combine throws on a null part.
            string fullName = Path.Combine(SessionState.LastPath, SessionState.BuildPageFileName(resourceKey));
            fileContents = await loader.GetAsync(fullName);

            return fileContents;
        } 
        #endregion
    }
}
