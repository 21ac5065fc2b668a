/*
 * Converts the app's model enums and colors into Android view and CSS values, and supplies a fixed
 * font catalog. It also normalizes path separators, builds a sorted list of response entries for a
 * sharing choice, picks a storage handler class by resource kind, and classifies a file extension
 * as a media kind. Every member here is a static mapping with no shared state; GetResponsesAsync
 * also awaits an empty background task before returning. Unmatched inputs fall back to defaults:
 * Left, left, Normal, UNDEFINED, Vertical, VERTIC, Unknown, or null from CreateHandler.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;

namespace DalraVel
{
    // common treatment
    public static partial class ViewUtils
    {
        #region transform the model into control's types

        /// <summary>
        /// Justify has no gravity equivalent, so it becomes Left like the default. Centre maps to
        /// Center, which centers both horizontally and vertically.
        /// </summary>
        public static GravityFlags GetGravity(TextAlignment enumValue)
        {
            switch (enumValue)
            {
                case TextAlignment.Right:
                    return GravityFlags.Right;
                case TextAlignment.Centre:
                    return GravityFlags.Center;
                case TextAlignment.Justify:
                    return GravityFlags.Left;
                default: // .LEFT - not handled
                    return GravityFlags.Left;
            }
        }

        /// <summary>
        /// CSS supports justify directly, so here Justify keeps its own value, unlike in
        /// GetGravity; any unlisted value gives left.
        /// </summary>
        public static string GetTextAlignCss(TextAlignment enumValue)
        {
            switch (enumValue)
            {
                case TextAlignment.Right:
                    return "right";
                case TextAlignment.Centre:
                    return "center";
                case TextAlignment.Justify:
                    return "justify";
                default: // .LEFT - not handled
                    return "left";
            }
        }

        /// <summary>
        /// Only Italic, BoldItalic and Bold have their own style; every other value becomes Normal.
        /// </summary>
        public static TypefaceStyle GetTypefaceStyle(Alignment2 enumValue)
        {
            switch (enumValue)
            {
                case Alignment2.Italic:
                    return TypefaceStyle.Italic;
                case Alignment2.BoldItalic:
                    return TypefaceStyle.BoldItalic;
                case Alignment2.Bold:
                    return TypefaceStyle.Bold;
                default:
                    return TypefaceStyle.Normal;
            }
        }

        // doing one line for each step rather than several lines only for readability
        public static List<FontEntry> GetFontList()
        {
            // A new list is built on each call, so callers can change it without affecting later
            // calls; entries keep the order in which they are added.
            List<FontEntry> list = new List<FontEntry>();
            // The first entry is a placeholder with is_default true, and its FilePath is the word
            // Default rather than a file.
            list.Add(new FontEntry { FilePath = "Default", Name = "Default", is_ttf = false, is_otf = false, is_default = true });
            // The remaining entries point to files under a Fonts folder, with the file name minus
            // its extension as Name.
            list.Add(new FontEntry { FilePath = "Fonts/LinBiolinum_aU.ttf", Name = "LinBiolinum", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/CaslonRoman.ttf", Name = "CaslonRoman", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Ubuntu-R.ttf", Name = "Ubuntu-R", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Roboto-Regular.ttf", Name = "Roboto-Regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/LinLibertine_R.ttf", Name = "LinLibertine_R", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/ScheherazadeRegOT.ttf", Name = "ScheherazadeRegOT", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/AGA-Balloon.ttf", Name = "AGA-Balloon", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/OldStandard-Regular.ttf", Name = "OldStandard-Regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/texgyreschola-regular.otf", Name = "texgyreschola-regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/texgyrebonum-regular.otf", Name = "texgyrebonum-regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Junicode.ttf", Name = "Junicode", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/FreeSans.ttf", Name = "FreeSans", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Bromine.ttf", Name = "Bromine", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/FreeSerif.otf", Name = "FreeSerif", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/texgyretermes-regular.otf", Name = "texgyretermes-regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/DidactGothic.ttf", Name = "DidactGothic", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Monospace.ttf", Name = "Monospace", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Cardo-Regular.ttf", Name = "Cardo-Regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Pfennig.ttf", Name = "Pfennig", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Quivira.ttf", Name = "Quivira", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Ubuntu-C.ttf", Name = "Ubuntu-C", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/mplus-2p-regular.ttf", Name = "mplus-2p-regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/DejaVuSans.ttf", Name = "DejaVuSans", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Essays1743.ttf", Name = "Essays1743", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/FreeMono.ttf", Name = "FreeMono", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/GentiumPlus-R.ttf", Name = "GentiumPlus-R", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/mplus-2c-regular.ttf", Name = "mplus-2c-regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/DejaVuSerif.ttf", Name = "DejaVuSerif", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/mplus-1p-regular.ttf", Name = "mplus-1p-regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/DoulosSILCompact-R.ttf", Name = "DoulosSILCompact-R", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/STEINEMU.ttf", Name = "STEINEMU", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/mplus-2m-regular.ttf", Name = "mplus-2m-regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/chrysuni.ttf", Name = "chrysuni", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/ayar_juno.ttf", Name = "ayar_juno", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/FS_JC_bsicaunicode.ttf", Name = "FS_JC_bsicaunicode", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Thryn___.ttf", Name = "Thryn___", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/mplus-1mn-regular.ttf", Name = "mplus-1mn-regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Jomolhari-alpha3c-0605331.ttf", Name = "Jomolhari-alpha3c-0605331", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/DejaVuSansMono.ttf", Name = "DejaVuSansMono", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/mplus-1m-regular.ttf", Name = "mplus-1m-regular", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/LeedsUni10-12-13.ttf", Name = "LeedsUni10-12-13", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Aegean.ttf", Name = "Aegean", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/damase_v.2.ttf", Name = "damase_v.2", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Paneuropa Street.ttf", Name = "Paneuropa Street", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/CODE2001.TTF", Name = "CODE2001", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/Steamroller.ttf", Name = "Steamroller", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/ChixaDemiBold.ttf", Name = "ChixaDemiBold", is_ttf = true, is_otf = false, is_default = false });
            list.Add(new FontEntry { FilePath = "Fonts/KOMIKAZE.ttf", Name = "KOMIKAZE", is_ttf = true, is_otf = false, is_default = false });

            return list;
        }

        public static RenderMode ToScreenRotation(SurfaceOrientation spOrient)
        {
            // Rotation270 maps to LANDSCAPE and Rotation90 to INVERTED_LANDSCAPE; a value outside
            // the four cases leaves UNDEFINED.
            var ret = RenderMode.UNDEFINED;
            switch (spOrient)
            {
                case SurfaceOrientation.Rotation0:
                    ret = RenderMode.PORTRAIT;
                    break;
                case SurfaceOrientation.Rotation270:
                    ret = RenderMode.LANDSCAPE;
                    break;
                case SurfaceOrientation.Rotation180:
                    ret = RenderMode.INVERTED_PORTRAIT;
                    break;
                case SurfaceOrientation.Rotation90:
                    ret = RenderMode.INVERTED_LANDSCAPE;
                    break;
            }
            return ret;
        }

        public static Orientation ToAndroidOrientation(InputEvent restViewOrient)
        {
            // Only HORIZ gives Horizontal; every other value, including VERTIC, gives Vertical.
            switch (restViewOrient)
            {
                case InputEvent.HORIZ:
                    return Orientation.Horizontal;
            }
            return Orientation.Vertical;
        }

        public static InputEvent ToOrientationKind(Orientation screenOrient)
        {
            // Inverse of ToAndroidOrientation: Horizontal maps back to HORIZ, and anything else
            // becomes VERTIC.
            switch (screenOrient)
            {
                case Orientation.Horizontal:
                    return InputEvent.HORIZ;
            }
            return InputEvent.VERTIC;
        }
       

        public static Android.Graphics.Color ToColor(NamedColor themecol)
        {
            // NOCOLOR becomes fully transparent. Other names are resolved by
            // ColorConverter.GetColor and then converted by another ToColor overload.
            if (themecol == NamedColor.NOCOLOR)
                return Android.Graphics.Color.Transparent;

            return ToColor(ColorConverter.GetColor(themecol));
        }

        public static Android.Graphics.Color ToColor(Brush2 themecol)
        {
            // Fully opaque, because a factor of 1 gives alpha 255.
            return ToColor(themecol, 1);
        }

        public static Android.Graphics.Color ToColor(Brush2 themecol, double transp)
        {
            // transp is an opacity factor from 0 to 1, scaled to alpha and truncated, so 0.5 gives
            // (int)127.5 = 127. The r, g and b fields pass through unchanged.
            return Android.Graphics.Color.Argb((int)(transp * 255), themecol.r, themecol.g, themecol.b);
        }

        public static string NormalizePath(string text)
        {
            // Turns backslash separators into forward slashes, so docs\a\b.html becomes
            // docs/a/b.html; existing forward slashes are left alone.
            return text.Replace("\\", "/");
        }

        public static async Task<List<ResponseEntry>> GetResponsesAsync(EffectKind sharingChoice)
        {
            // Each entry gets a kind plus the fixed values false and null. The last argument is
            // 200 for the collection, 0 for no_known_unit, and 101 to 103 for the product kinds.
            List<ResponseEntry> hng = new List<ResponseEntry>();
            hng.Add(new ResponseEntry(ResourceKind.one_collection, false, null, 200));

            // The product kind matching sharingChoice gets 300 instead of its usual value. For
            // example, kUC_CatalogDocs turns the doc entry's 102 into 300, above the collection's
            // 200, while any other choice leaves all three at 101 to 103.
            hng.Add(new ResponseEntry(ResourceKind.one_product_html, false, null, (sharingChoice == EffectKind.kUC_CatalogPages) ? 300 : 103));
            hng.Add(new ResponseEntry(ResourceKind.one_product_doc, false, null, (sharingChoice == EffectKind.kUC_CatalogDocs) ? 300 : 102));
            hng.Add(new ResponseEntry(ResourceKind.one_product_text, false, null, (sharingChoice == EffectKind.kUC_CatalogTexts) ? 300 : 101));
            hng.Add(new ResponseEntry(ResourceKind.no_known_unit, false, null, 0));

            // Awaits an empty task started through Task.Factory before sorting; the list contents
            // do not depend on it.
            await Task.Factory.StartNew(() => { });
            // Sorts in place with Utilities.CompareDescending, and the same list object is
            // returned.
            hng.Sort(Utilities.CompareDescending);
            return hng;
        }

        public static StorageBase CreateHandler(ResponseEntry uChoice, MediaKind mediaKind)
        {
            StorageBase brv = null;
            // The three product kinds share MediaFolderStore, and a kind not listed here returns
            // null.
            switch (uChoice.Kind)
            {
                case ResourceKind.one_collection:
                    brv = new DocumentsStore(uChoice, mediaKind);
                    break;

                case ResourceKind.no_known_unit:
                    brv = new RootStore(uChoice, mediaKind);
                    break;

                case ResourceKind.one_product_doc:
                case ResourceKind.one_product_text:
                case ResourceKind.one_product_html:
                    brv = new MediaFolderStore(uChoice, mediaKind);
                    break;
            }

            return brv;
        }

        public static MediaKind GetMediaKind(string extension)
        {
            MediaKind kind = MediaKind.Unknown;
            // The extension is lowercased, stripped of leading dots and wrapped in commas, so .MP4
            // becomes ,mp4, and matches the video list. The commas force whole-item matches: mp
            // becomes ,mp, which appears in no list even though mp4 contains it. An empty
            // extension gives ,, and ends as Unknown.
            string key = string.Format(",{0},", extension.ToLower().TrimStart(new char[] { '.' }));
            // The lists are checked in order and the first match wins; no extension appears in two
            // lists.
            if (",avi,3g2,3gp2,3gp,3gpp,m4v,mp4v,mp4,mov,m2ts,asf,wm,wmv,ec3,".Contains(key))
            {
                kind = MediaKind.Video;
            }
            else if (",m4a,wma,aac,adts,mp3,wav,ac3,".Contains(key))
            {
                kind = MediaKind.Audio;
            }
            else if (",bmp,dib,tiff,tif,gif,jpg,jpeg,jpe,jfif,jif,hdp,jxr,wdp,png,".Contains(key))
            {
                kind = MediaKind.Image;
            }
            else if (",txt,".Contains(key))
            {
                kind = MediaKind.Text;
            }
            else if (",html,htm,".Contains(key))
            {
                kind = MediaKind.Html;
            }
            // Anything not in the lists, such as pdf, stays Unknown.
            return kind;
        }
        #endregion
    }
}
