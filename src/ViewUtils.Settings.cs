/*
 * Holds mutable static defaults shared by view code: a tutorial switch and name, a drawable
 * resource URI prefix, font selection and size, and a file size limit.
 */
using System;

namespace DalraVel
{
    public static partial class ViewUtils
    {
        public static bool IsTutorialEnabled = true;

        public static String DrawableResourcePrefix = "android.resource://DalraVel.AndroidSp/drawable/";

        public static String SelectedFontPath = "";

        public static String TutorialName = "Tutorial";

        public static String DefaultFontSize = "32px";

        public static String CurrentFontFamily = "";

        public static Int64 MaxFileSize = 1000;
    }
}
