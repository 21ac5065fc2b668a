/*
 * Maps short fixed keys to Arabic display strings through three exact-match string switches. Each
 * switch returns an empty string for any key it does not list. The class adds no fields and passes
 * Command.Option1 and the injected storage client to ResourceLoaderBase. It implements
 * ITextTransformer. Normalize holds most of the labels and is the only method that calls out of
 * its own switch, appending GetLanguageName output for language keys. Escape and Unescape hold
 * small separate tables and share no state with Normalize or with each other, so the three can be
 * called in any order.
 */
using System;
using Newtonsoft.Json;


namespace DalraVel
{
    /// <summary>
    /// Acts as a fixed lookup table: every result comes from a literal or a literal joined with
    /// GetLanguageName, and nothing is read from storage inside the methods shown here.
    /// </summary>
    public class LocalizedTextProvider3 : ResourceLoaderBase, ITextTransformer
    {
        /// <summary>
        /// Has no body of its own, so the storage client reaches ResourceLoaderBase unchanged,
        /// paired with the fixed Command.Option1 value.
        /// </summary>
        public LocalizedTextProvider3(IStorageClient storageClient) : base(Command.Option1,storageClient)
        {
        }

        /// <summary>
        /// Compares the key against each case by exact, case-sensitive ordinal equality and returns
        /// the matching Arabic label. A null key matches no case constant and falls to the default
        /// branch, so it yields an empty string rather than throwing. Many different keys return
        /// identical text, so the mapping cannot be reversed to recover a key from its label.
        /// </summary>
        public string Normalize(string key)
        {
            // Case order has no effect on the result because C# requires every case constant in
            // one switch to be distinct. Adding a key that already appears is a build error, not a
            // silent override.
            switch (key)
            {
                case "dbrn":
                    return "قائمة بسيطة";
                case "gdgm":
                    return "يدوي";
                case "pcgm":
                    return "حجم كلي";
                case "ncgm":
                    return "شمال";
                case "mcgm":
                    return "فوق";
                case "lcgm":
                    return "فوق شمال";
                case "dcgm":
                    return "امام";
                case "rcgm":
                    return "خلف";
                case "flqn":
                    return "اللغة";
                case "dlqn":
                    // Unlike the language cases that follow, this key returns the GetLanguageName
                    // result alone, with no Arabic prefix and no line break.
                    return GetLanguageName(key);
                case "ngqn":
                    // Each language case builds a two-line string: a fixed Arabic language name,
                    // then Environment.NewLine, then GetLanguageName applied to the same key. For
                    // example, "lgqn" yields "انجليزي", a line break, and whatever GetLanguageName
                    // returns for "lgqn". Environment.NewLine is "\r\n" on Windows and "\n"
                    // elsewhere, so the separator, and with it the string length, differs by
                    // platform.
                    return "بلغاري" + Environment.NewLine + GetLanguageName(key);
                case "mgqn":
                    return "صيني" + Environment.NewLine + GetLanguageName(key);
                case "lgqn":
                    return "انجليزي" + Environment.NewLine + GetLanguageName(key);
                case "ggqn":
                    return "فرنسي" + Environment.NewLine + GetLanguageName(key);
                case "hgqn":
                    return "الماني" + Environment.NewLine + GetLanguageName(key);
                case "fgqn":
                    return "الهندية" + Environment.NewLine + GetLanguageName(key);
                case "dgqn":
                    return "الهندية" + Environment.NewLine + GetLanguageName(key);
                case "cgqn":
                    return "ايطالي" + Environment.NewLine + GetLanguageName(key);
                case "rgqn":
                    return "ياباني" + Environment.NewLine + GetLanguageName(key);
                case "phqn":
                    return "برتغالي" + Environment.NewLine + GetLanguageName(key);
                case "mhqn":
                    return "روماني" + Environment.NewLine + GetLanguageName(key);
                case "lhqn":
                    return "روسي" + Environment.NewLine + GetLanguageName(key);
                case "hhqn":
                    return "اسباني" + Environment.NewLine + GetLanguageName(key);
                case "fhmp":
                    return "ستارة";
                case "nqmm":
                    return "عوامل";
                case "nbh":
                    return "علة تعقب";
                case "qnmn":
                    return "الحالة";
                case "gqnn":
                    return "الاكثر";
                case "cpmn":
                    return "اخفاء";
                case "qcfn":
                    return "ترميم";
                case "hmc":
                    return "اغلق";
                case "ggd":
                    return "لا";
                case "mdln":
                    return "نعم";
                case "dgcp":
                    // The three literal pieces join into the single string "اخفي الأركان". The
                    // space belongs to the start of the last piece, so dropping it would run the
                    // two words together.
                    return "اخف" +
                           "ي" +
                           " الأركان";
                case "qdrn":
                    return "انظر الأركان";
                case "fcpn":
                    return "تغيير";
                case "qnf":
                    return "قفل الترتيب";
                case "dmf":
                    return "داخل";
                case "frf":
                    return "محيط";
                case "bcf":
                    return "حجم";
                case "hbln":
                    return "غموض";
                case "bccp":
                    return "غموض";
                case "lcfm":
                    return "غموض";
                case "prc":
                    return "عرض بالالوان";
                case "fmlp":
                    return "عرض دائما";
                case "qgg":
                    return "تنشيط";
                case "qrc":
                    return "موضوع";
                case "mrc":
                    return "خزفي";
                case "lrc":
                    return "اسود";
                case "grc":
                    return "ارجواني";
                case "frc":
                    return "رمادي";
                case "drc":
                    return "كاكي";
                case "mbc":
                    return "بنفسجي";
                case "cqrp":
                    return "موضوع";
                case "pprp":
                    return "عادي";
                case "qprp":
                    return "معدن";
                case "pmdn":
                    return "حافظ على الوضعية";
                case "hcfn":
                    return "تصحيح الوضعية";
                case "mpdn":
                    return "تعاقب  مغلق";
                case "gpdn":
                    return "تعاقب مفتوح";
                case "pbfp":
                    return "قفل";
                case "dngp":
                    return "خروج";
                case "mfgm":
                    return "احذف";
                case "rfhm":
                    return "المستعملين";
                case "qqh":
                    return "جديد";
                case "lbnm":
                    return "عروة";
                case "rpmm":
                    return "وحدات";
                case "llmp":
                    return "المستعمل";
                case "bmr":
                    return "ترتيب";
                case "hgr":
                    return "شاشة";
                case "ggr":
                    return "اللون";
                case "lgr":
                    return "زر";
                case "gbmp":
                    return "احذف";
                case "rgfn":
                    return "ترتيب";
                case "lffm":
                    return "حجم";
                case "qgrp":
                    return "معلومات";
                case "rqnn":
                    return "الاكثر";
                case "qbrp":
                    return "داخل";
                case "hdl":
                    return "أضف والعب";
                case "drl":
                    return "أضف";
                case "hrgn":
                    return "إلعب";
				// Keys are grouped only loosely by meaning. Neighbouring cases can return the same
				// text, so a label cannot be taken as proof of which key produced it.
				case "cnh":
                    return "غموض الخلفية";
                case "rfc":
                    return "اللون والقيمة";
                case "pglm":
                    return "غموض";
                case "bfgn":
                    return "غموض";
                case "mqfm":
                    return "غموض";
                case "nfh":
                    return "علامة";
                case "gph":
                    return "الخلفية";
                case "bqlm":
                    return "اللون";
                case "hplm":
                    return "لون الملف";
				case "mplm":
                    return "لون الملف";
                case "hrd":
                    return "فراغ";
                case "hqnp":
                    return "نسخ";
                case "rfmp":
                    return "قص";
                case "mrg":
                    return "تقدم";
                case "qrg":
                    return "تقدم";
                case "rmhp":
                    return "تقدم";
                case "llhp":
                    return "خيار";
                case "dmbn":
                    return "ينام";
                case "plbn":
                    return "ينام";
                // This key and "dbdp" further down both return "اذهب". Changing the wording of one
                // leaves the other unchanged.
                case "fbdp":
                    return "اذهب";
                case "fmfp":
                    return "ملفات مفتوحة";
                case "gmfp":
                    return "ملفات مقفولة";
                case "fhlm":
                    return "محيط";
                case "qlfp":
                    return "طقم الحروف";
                case "blfp":
                    return "مائل";
                case "fgfp":
                    return "حجم";
                case "dbdp":
                    return "اذهب";
                case "cfcp":
                    return "تاريخ";
                case "dlrp":
                    return "معلومات";
                case "cbqn":
                        return "خط";
                case "nqpn":
                    return "قائمة";
                case "gqpn":
                    return "ملاحظات";
                case "nmpn":
                    return "موارد";
                // All four keys starting with "ggmn" map to the same label, "انظر المخبأ". A
                // change to that wording has to be made in each of the four cases.
                case "ggmnqrh":
                    return "انظر المخبأ";
                case "ggmnprqn":
                    return "انظر المخبأ";
                case "ggmnhbfn":
                    return "انظر المخبأ";
                case "ggmnfggm":
                    return "انظر المخبأ";
                case "pldm":
                    return "جماعة";
                case "mldm":
                    return "جماعة";
                case "lldm":
                    return "جماعة";
                case "gbpn":
                    return "زعيم";
                case "qlln":
                    return "التالي";
                case "fpln":
                    return "ملف جديد";
                // The four "qfln" keys share the label "بدون حجم", just as the four "nffm" keys
                // further down share "حجم". These groups are separate literals, not one shared
                // constant.
                case "qflnfll":
                    return "بدون حجم";
                case "qflncgl":
                    return "بدون حجم";
                case "qflnnhl":
                    return "بدون حجم";
                case "qflndhl":
                    return "بدون حجم";
                case "pdgp":
                    return "الهدف";
                case "dbln":
                    return "افتح";
                case "nmgn":
                    return "مجال";
                case "ghgn":
                    return "لصق";
                case "chgn":
                    return "اوقف";
                case "dcgn":
                    return "العب";
                case "cmhn":
                    return "السابق";
                case "nrhn":
                    return "اشحن";
                case "lffp":
                    return "الى الامام";
				case "hnfngng":
                    return "اعادة";
                case "hnfnqrln":
                    return "اعادة";
                case "glfn":
                    return "النسبة الاصلية";
                case "hlfn":
                    return "الحجم الاساسي";
                case "mrfn":
                    return "عودة";
                case "hrfn":
                    return "اعادة";
                case "dqdn":
                    return "دوران";
                case "rqdn":
                    return "دوران الى الخلف";
                case "lqfp":
                    return "إقلب";
                case "bldn":
                    return "غير افقيا";
                case "qgdn":
                    return "البطاقة";
                case "ngdn":
                    return "عرض";
                case "pgdn":
                    return "غموض";
                case "mgdn":
                    return "زوم";
                case "phdn":
                    return "غير عموديا";
                case "nhdn":
                    return "البطاقة";
                case "lhdn":
                    return "عرض";
                case "mhdn":
                    return "غموض";
                case "ghdn":
                    return "زوم";
                case "cfdn":
                    return "اختر";
                case "pdrn":
                    return "اخلط";
                case "rgpm":
                    return "توقف";
                case "lfgm":
                    return "امسح";
                case "hqhm":
                    return "عدم اختيار";
                // These four keys differ only in their last three letters from the "qfln" group
                // above, yet they return "حجم" instead of "بدون حجم". Keys must match in full, so
                // a prefix alone does not select a label.
                case "nffmfll":
                    return "حجم";
                case "nffmcgl":
                    return "حجم";
                case "nffmnhl":
                    return "حجم";
                case "nffmdhl":
                    return "حجم";
                case "fqfm":
                    return "فيديو";
                case "gflm":
                    return "نص";
                case "hrcp":
                    // The Latin word and the Arabic word sit in one literal in the order shown.
                    // The caller gets them back exactly as written, with no direction marks added.
                    return "html ملف";
                case "dfgn":
                    return "صورة";
                case "bfmn":
                    return "موسيقى";
                case "lmgp":
                    return "اكتشاف";
                case "bdfm":
                    return "البحث";
                case "fbgm":
                    return "متجانس";
                case "rbgm":
                    return "موحد للملء";
                case "pbdp":
                    return "قوقل";
                case "rcdm":
                    return "ويكي";
                case "rqcm":
                    return "يوتوب";
                case "rrdp":
                    return "الى الخلف";
                case "brdp":
                    return "الى الامام";
                case "lchn":
                    return "تجديد";
                case "qhpm":
                    return "توقيف التحميل";
                case "rbdp":
                    return "اذهب الى العنوان";
                case "mmlm":
                    return "رصف";
                case "dnlm":
                    return "رصف";
                case "gcg":
                    return "سمعي";
                case "fnnm":
                    return "العنوان الثانوي";
                case "blnm":
                    return "اللغة";
                case "llnm":
                    return "الجاري";
                case "cnnm":
                    return "كل";
                case "hlnm":
                    return "الجاري";
                case "pmnm":
                    return "كل";
                // "llnm" and "hlnm" both return "الجاري", and "cnnm" and "pmnm" both return "كل".
                // Each pair is matched independently, so either key of a pair gives the same text.
                case "bnnm":
                    return "تزامن";
                case "cgnm":
                    return "غير المكان";
                case "lhnm":
                    return "رصف";
                case "ppnm":
                    return "الاطراف";
                case "clfp":
                    return "طقم الحروف";
                case "nhfp":
                    return "الحجم";
                case "bplm":
                    return "اللون";
                case "lnh":
                    return "الخلفية";
                case "dhnm":
                    return "تغير";
                case "dcg":
                    return "اللغة";
                // An empty string, not null, signals an unknown key. Callers can use the result
                // directly without a null check, but they must test for emptiness to tell a
                // missing key from a real label.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Performs no character escaping. It is another exact-match lookup over three keys,
        /// returning Arabic text for each and an empty string for any other input, including null.
        /// </summary>
        public string Escape(string text)
        {
            switch (text)
            {
                case "qqmm":
                    return "عزف"; 
                case "mmhn": 
                    return "اضغط مسك"; 
                case "dglp": 
                    return "عزف مرتين";
                // A key that Normalize knows, such as "hmc", still lands here and yields an empty
                // string. The three tables do not fall back on one another.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Performs no character unescaping. Like Escape, it is a four-key exact-match lookup,
        /// returning fixed Arabic sentences and an empty string for anything else, including null.
        /// </summary>
        public string Unescape(string text)
        {
            switch (text)
            {
                case "grgm":
                    return "قرصان ممركزان فارغان"; 
                case "prln": 
                    return "دائرة مملوءة";
                case "nrln": 
                    return "دائرة كبيرة فارغة وداخلها دائرة صغيرة مملوءة"; 
                case "pqmm":
                    // The leading and trailing spaces are part of the literal and come back
                    // unchanged, so a caller that compares or measures this text sees them unless
                    // it trims them.
                    return " كتابة مع إصبع واحد واسحب حتى الحجم المطلوب من وحدة. رفع إصبعك وسيتم تكوين وحدة وجاهزة للاستخدام "; 
                // Same empty-string contract as the other two lookups. A key absent from these
                // four cases is not looked up in Normalize or Escape.
                default:
                    return "";
            }
        }
    }
}
