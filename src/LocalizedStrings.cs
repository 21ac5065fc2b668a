/*
 * Supplies Bulgarian interface text for short fixed lookup keys. Each of the three public methods
 * runs a chain of exact, case-sensitive comparisons against its key and returns the text of the
 * first match, or an empty string when no test matches. Normalize holds most of the labels, and
 * for most of its language keys it joins a Bulgarian language name with the inherited
 * GetLanguageName result for the same key. Escape returns quoted gesture phrases, and Unescape
 * returns quoted shape descriptions plus one instruction sentence. The class declares no fields,
 * and the three methods do not call each other, so they can be used in any order.
 */
using System;

namespace DalraVel
{
    /// <summary>
    /// The class keeps no state of its own. Its text comes from literals in the method bodies, plus
    /// GetLanguageName, which it inherits from the base class.
    /// </summary>
    public class LocalizedStrings : ResourceLoaderBase, ITextTransformer
    {
        /// <summary>
        /// Passes Command.Option2 and the caller's storage client to the base constructor
        /// unchanged. Nothing else is set up here, so the lookup methods need nothing more than
        /// this call.
        /// </summary>
        public LocalizedStrings(IStorageClient storageClient)
            : base(Command.Option2, storageClient)
        {

        }
        /// <summary>
        /// Maps a key to a label through a long chain of independent if tests, with no switch or
        /// dictionary. A key near the end, such as "dcg", is compared with every earlier key before
        /// it matches. To add a label, add another test-and-return pair anywhere before the final
        /// return. An edit only affects the key it tests, even when other keys return the same
        /// text.
        /// </summary>
        public string Normalize(string key)
        {
            // String == compares ordinally and case-sensitively, and a null key equals none of
            // these literals. So "DBRN", " dbrn" and null all fall through every test to the
            // empty-string return at the end.
            if (key == "dbrn")
            {
                return "просто меню";
            }
            if (key == "gdgm")
            {
                return "упътване";
            }
            if (key == "pcgm")
            {
                return "пълен размер";
            }
            if (key == "ncgm")
            {
                return "вляво";
            }
            if (key == "mcgm")
            {
                return "отгоре";
            }
            if (key == "lcgm")
            {
                return "отгоре вляво";
            }
            if (key == "dcgm")
            {
                return "над всички";
            }
            if (key == "rcgm")
            {
                return "зад всички";
            }
            if (key == "flqn")
            {
                return "език";
            }
            if (key == "dlqn")
            {
                // Language entries build two-line text. For example, "dlqn" yields "арабски"
                // (Arabic), then Environment.NewLine ("\r\n" on Windows, "\n" on Unix-like
                // systems), then whatever GetLanguageName returns for "dlqn". How a caller renders
                // the line break depends on that platform-specific separator.
                return "арабски" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "ngqn")
            {
                // Unlike the neighbouring language keys, this one gets no Bulgarian prefix and no
                // line break. The result is exactly what GetLanguageName returns for "ngqn", so
                // any null or empty value from it passes straight through.
                return GetLanguageName(key);
            }
            if (key == "mgqn")
            {
                return "китайски" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "lgqn")
            {
                return "английски" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "ggqn")
            {
                return "френски" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "hgqn")
            {
                return "немски" + System.Environment.NewLine + GetLanguageName(key);
            }
            // This key and "dgqn" below share the same "хинди" (Hindi) prefix. Their full results
            // differ only if GetLanguageName returns different text for the two keys.
            if (key == "fgqn")
            {
                return "хинди" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "dgqn")
            {
                return "хинди" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "cgqn")
            {
                return "италиански" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "rgqn")
            {
                return "японски" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "phqn")
            {
                return "португалски" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "mhqn")
            {
                return "румънски" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "lhqn")
            {
                return "руски" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "hhqn")
            {
                return "испански" + System.Environment.NewLine + GetLanguageName(key);
            }
            // From here on, every Normalize branch returns a fixed literal and never calls
            // GetLanguageName, so these results depend on the key alone.
            if (key == "fhmp")
            {
                return "завеса";
            }
            if (key == "nqmm")
            {
                return "подсказки";
            }
            if (key == "nbh")
            {
                return "бъг тракер";
            }
            if (key == "qnmn")
            {
                return "статус";
            }
            if (key == "gqnn")
            {
                return "максимално";
            }
            if (key == "cpmn")
            {
                return "скрий";
            }
            if (key == "qcfn")
            {
                return "върни";
            }
            if (key == "hmc")
            {
                return "затвори";
            }
            // "не" (no) here and "да" (yes) just below form a pair of opposite answers under two
            // unrelated keys.
            if (key == "ggd")
            {
                return "не";
            }
            if (key == "mdln")
            {
                return "да";
            }
            // "скрий ъглите" (hide corners) and "покажи ъглите" (show corners) are opposite labels
            // under two separate keys. Changing the wording of one does not update the other.
            if (key == "dgcp")
            {
                return "скрий ъглите";
            }
            if (key == "qdrn")
            {
                return "покажи ъглите";
            }
            if (key == "fcpn")
            {
                return "местене";
            }
            if (key == "qnf")
            {
                return "настрой бутон";
            }
            if (key == "dmf")
            {
                return "отвътре";
            }
            if (key == "frf")
            {
                return "контур";
            }
            if (key == "bcf")
            {
                return "размер";
            }
            // "непрозрачност" (opacity) is the result for this key and for several others further
            // down, such as "bccp", "lcfm", "pglm" and "pgdn". The text alone cannot be mapped
            // back to one key.
            if (key == "hbln")
            {
                return "непрозрачност";
            }
            if (key == "bccp")
            {
                return "непрозрачност";
            }
            if (key == "lcfm")
            {
                return "непрозрачност";
            }
            if (key == "prc")
            {
                return "анимация фон";
            }
            if (key == "fmlp")
            {
                return "екран винаги активен";
            }
            if (key == "qgg")
            {
                return "анимация";
            }
            if (key == "qrc")
            {
                return "тема";
            }
            // These keys return colour names ("биск", "черно" for black, "корал", "сиво" for grey,
            // "каки", and "виолетово" under "mbc"). They are plain literals with no colour values
            // attached.
            if (key == "mrc")
            {
                return "биск";
            }
            if (key == "lrc")
            {
                return "черно";
            }
            if (key == "grc")
            {
                return "корал";
            }
            if (key == "frc")
            {
                return "сиво";
            }
            if (key == "drc")
            {
                return "каки";
            }
            if (key == "mbc")
            {
                return "виолетово";
            }
            if (key == "cqrp")
            {
                return "тема";
            }
            // "нормална" (normal) and "метална" (metallic) are feminine adjective forms,
            // grammatically agreeing with the "тема" (theme) label returned for "cqrp" just above.
            if (key == "pprp")
            {
                return "нормална";
            }
            if (key == "qprp")
            {
                return "метална";
            }
            if (key == "pmdn")
            {
                return "запази конфигур.";
            }
            if (key == "hcfn")
            {
                return "възстанови конфигур.";
            }
            if (key == "mpdn")
            {
                return "завърт. забранено";
            }
            if (key == "gpdn")
            {
                return "завърт. позволено";
            }
            if (key == "pbfp")
            {
                return "заключи";
            }
            if (key == "dngp")
            {
                return "излез";
            }
            if (key == "mfgm")
            {
                return "изтрий";
            }
            if (key == "rfhm")
            {
                return "потребители";
            }
            if (key == "qqh")
            {
                return "нов";
            }
            if (key == "lbnm")
            {
                return "раздели";
            }
            if (key == "rpmm")
            {
                return "модули";
            }
            if (key == "llmp")
            {
                return "потребител";
            }
            if (key == "bmr")
            {
                return "конфиг.";
            }
            if (key == "hgr")
            {
                return "екран";
            }
            if (key == "ggr")
            {
                return "цвят";
            }
            if (key == "lgr")
            {
                return "бутон";
            }
            if (key == "gbmp")
            {
                return "изтрий";
            }
            if (key == "rgfn")
            {
                return "конфиг.";
            }
            if (key == "lffm")
            {
                return "звук";
            }
            if (key == "qgrp")
            {
                return "инфо";
            }
            if (key == "rqnn")
            {
                return "максимално";
            }
            if (key == "qbrp")
            {
                return "отвътре";
            }
            if (key == "hdl")
            {
                return "добави играй";
            }
            if (key == "drl")
            {
                return "добави";
            }
            if (key == "hrgn")
            {
                return "играй";
            }
            if (key == "cnh")
            {
                return "непрозр. фон";
            }
            if (key == "rfc")
            {
                return "цвят стойност";
            }
            if (key == "pglm")
            {
                return "непрозрачност";
            }
            if (key == "bfgn")
            {
                return "непрозрачност";
            }
            if (key == "mqfm")
            {
                return "непрозрачност";
            }
            if (key == "nfh")
            {
                return "марка";
            }
            if (key == "gph")
            {
                return "фон";
            }
            if (key == "bqlm")
            {
                return "цвят";
            }
            if (key == "hplm")
            {
                return "цвят папка";
            }
            if (key == "mplm")
            {
                return "цвят файл";
            }
            if (key == "hrd")
            {
                return "разстояние";
            }
            if (key == "hqnp")
            {
                return "копирай";
            }
            if (key == "rfmp")
            {
                return "отрежи";
            }
            if (key == "mrg")
            {
                return "напред";
            }
            if (key == "qrg")
            {
                return "напред";
            }
            if (key == "rmhp")
            {
                return "напред";
            }
            if (key == "llhp")
            {
                return "любим";
            }
            if (key == "dmbn")
            {
                return "спи";
            }
            if (key == "plbn")
            {
                return "спи";
            }
            if (key == "fbdp")
            {
                return "иди";
            }
            if (key == "fmfp")
            {
                return "всички отвор.";
            }
            if (key == "gmfp")
            {
                return "всички затвор.";
            }
            if (key == "fhlm")
            {
                return "контур";
            }
            if (key == "qlfp")
            {
                return "шрифт";
            }
            if (key == "blfp")
            {
                return "наклон";
            }
            if (key == "fgfp")
            {
                return "размер";
            }
            if (key == "dbdp")
            {
                return "иди";
            }
            if (key == "cfcp")
            {
                return "история";
            }
            if (key == "dlrp")
            {
                return "инфо";
            }
            if (key == "cbqn")
            {
                return "линия";
            }
            if (key == "nqpn")
            {
                return "лист";
            }
            if (key == "gqpn")
            {
                return "марки";
            }
            if (key == "nmpn")
            {
                return "ресурси";
            }
            // Four longer keys sharing the "ggmn" start all return the same "скрий покажи" (hide
            // show) text. Only exact equality counts, so that common start gives no prefix
            // matching.
            if (key == "ggmnqrh")
            {
                return "скрий покажи";
            }
            if (key == "ggmnprqn")
            {
                return "скрий покажи";
            }
            if (key == "ggmnhbfn")
            {
                return "скрий покажи";
            }
            if (key == "ggmnfggm")
            {
                return "скрий покажи";
            }
            if (key == "pldm")
            {
                return "група";
            }
            if (key == "mldm")
            {
                return "група";
            }
            if (key == "lldm")
            {
                return "група";
            }
            if (key == "gbpn")
            {
                return "водач";
            }
            if (key == "qlln")
            {
                return "следващ";
            }
            if (key == "fpln")
            {
                return "нова папка";
            }
            // Four keys beginning "qfln" return "без звук" (without sound). Four keys with the
            // same endings under "nffm", further down, return "звук" (sound). The two sets of four
            // are handled separately.
            if (key == "qflnfll")
            {
                return "без звук";
            }
            if (key == "qflncgl")
            {
                return "без звук";
            }
            if (key == "qflnnhl")
            {
                return "без звук";
            }
            if (key == "qflndhl")
            {
                return "без звук";
            }
            if (key == "pdgp")
            {
                return "цел";
            }
            if (key == "dbln")
            {
                return "отвори";
            }
            if (key == "nmgn")
            {
                return "буфер";
            }
            if (key == "ghgn")
            {
                return "прехвърли";
            }
            if (key == "chgn")
            {
                return "пауза";
            }
            if (key == "dcgn")
            {
                return "играй";
            }
            if (key == "cmhn")
            {
                return "преден";
            }
            if (key == "nrhn")
            {
                return "веднаж назад";
            }
            if (key == "lffp")
            {
                return "веднаж напред";
            }
            // "повтори" (repeat) is returned for this key and for "hnfnqrln" below. The two keys
            // differ in length, so neither matches the other.
            if (key == "hnfngng")
            {
                return "повтори";
            }
            if (key == "hnfnqrln")
            {
                return "повтори";
            }
            if (key == "glfn")
            {
                return "ориг. пропорц.";
            }
            if (key == "hlfn")
            {
                return "ориг. размер";
            }
            if (key == "mrfn")
            {
                return "върни";
            }
            if (key == "hrfn")
            {
                return "назад";
            }
            if (key == "dqdn")
            {
                return "завърти";
            }
            if (key == "rqdn")
            {
                return "завърти обратно";
            }
            if (key == "lqfp")
            {
                return "обърни";
            }
            // The keys from here to "ghdn" form two parallel sets. Each set has a change label
            // ("смени хориз." for horizontal, "смени вертик." for vertical) followed by "карта",
            // "плъзгане", "непрозрачност" and "мащабно" in the same order.
            if (key == "bldn")
            {
                return "смени хориз.";
            }
            if (key == "qgdn")
            {
                return "карта";
            }
            if (key == "ngdn")
            {
                return "плъзгане";
            }
            if (key == "pgdn")
            {
                return "непрозрачност";
            }
            if (key == "mgdn")
            {
                return "мащабно";
            }
            if (key == "phdn")
            {
                return "смени вертик.";
            }
            if (key == "nhdn")
            {
                return "карта";
            }
            if (key == "lhdn")
            {
                return "плъзгане";
            }
            if (key == "mhdn")
            {
                return "непрозрачност";
            }
            if (key == "ghdn")
            {
                return "мащабно";
            }
            if (key == "cfdn")
            {
                return "избери";
            }
            if (key == "pdrn")
            {
                return "микс";
            }
            if (key == "rgpm")
            {
                return "спри";
            }
            if (key == "lfgm")
            {
                return "изтрий";
            }
            if (key == "hqhm")
            {
                return "откажи избора";
            }
            // Each of these four keys returns "звук" (sound), mirroring the four "без звук" keys
            // above, which have the same endings.
            if (key == "nffmfll")
            {
                return "звук";
            }
            if (key == "nffmcgl")
            {
                return "звук";
            }
            if (key == "nffmnhl")
            {
                return "звук";
            }
            if (key == "nffmdhl")
            {
                return "звук";
            }
            if (key == "fqfm")
            {
                return "видео";
            }
            // These returns contain Latin text inside Bulgarian labels ("utf8", "html"). They are
            // passed back exactly as written, with no encoding or markup handling.
            if (key == "gflm")
            {
                return "текст utf8";
            }
            if (key == "hrcp")
            {
                return "документ html";
            }
            if (key == "dfgn")
            {
                return "снимки";
            }
            if (key == "bfmn")
            {
                return "музика";
            }
            if (key == "lmgp")
            {
                return "експлорер";
            }
            if (key == "bdfm")
            {
                return "уеб браузер";
            }
            if (key == "fbgm")
            {
                return "равно";
            }
            if (key == "rbgm")
            {
                return "равно пълно";
            }
            // Brand and service names are returned as fixed text, partly in Latin script
            // ("Google", "YouTube") and partly in Cyrillic ("Уики"). They are not translated or
            // built from other values.
            if (key == "pbdp")
            {
                return "Google";
            }
            if (key == "rcdm")
            {
                return "Уики";
            }
            if (key == "rqcm")
            {
                return "YouTube";
            }
            if (key == "rrdp")
            {
                return "назад";
            }
            if (key == "brdp")
            {
                return "напред";
            }
            if (key == "lchn")
            {
                return "опресни";
            }
            if (key == "qhpm")
            {
                return "спри зареждане";
            }
            if (key == "rbdp")
            {
                return "иди на адрес";
            }
            // "подравняване" (alignment) is returned for this key, "dnlm" and "lhnm". Callers get
            // identical text for all three.
            if (key == "mmlm")
            {
                return "подравняване";
            }
            if (key == "dnlm")
            {
                return "подравняване";
            }
            if (key == "gcg")
            {
                return "аудио";
            }
            if (key == "fnnm")
            {
                return "субтитри";
            }
            if (key == "blnm")
            {
                return "език";
            }
            // "текущи" (current) and "всички" (all) each appear twice, once under "llnm"/"cnnm"
            // and again under "hlnm"/"pmnm". Each pair is kept as separate branches.
            if (key == "llnm")
            {
                return "текущи";
            }
            if (key == "cnnm")
            {
                return "всички";
            }
            if (key == "hlnm")
            {
                return "текущи";
            }
            if (key == "pmnm")
            {
                return "всички";
            }
            if (key == "bnnm")
            {
                return "синхронизация";
            }
            if (key == "cgnm")
            {
                return "местене";
            }
            if (key == "lhnm")
            {
                return "подравняване";
            }
            if (key == "ppnm")
            {
                return "части";
            }
            if (key == "clfp")
            {
                return "шрифт";
            }
            if (key == "nhfp")
            {
                return "размер";
            }
            if (key == "bplm")
            {
                return "цвят";
            }
            if (key == "lnh")
            {
                return "фон";
            }
            if (key == "dhnm")
            {
                return "изместване";
            }
            if (key == "dcg")
            {
                return "език";
            }
            // Fallback for unknown or null keys. Callers that test for an empty result can tell a
            // missing key apart only where no matched entry or GetLanguageName result is itself
            // empty.
            return "";

        }
        /// <summary>
        /// Handles a separate small key set for gesture phrases, with the same ordinal comparison
        /// and empty-string fallback as Normalize. Every branch returns a literal, so the result is
        /// never null.
        /// </summary>
        public string Escape(string key)
        {
            if (key == "qqmm")
            {
                // The Bulgarian low and high quotation marks („ and “) are part of the returned
                // text, so a caller that adds its own quotes would show them twice.
                return "„натисни“";
            }
            if (key == "dglp")
            {
                return "„натисни двойно“";
            }
            if (key == "mmhn")
            {
                return "„натисни и задръж“";
            }
            // Any key not among the three above, including null and every key that Normalize
            // handles, ends here with an empty string.
            return "";

        }
        /// <summary>
        /// Handles another separate key set for shape descriptions and one instruction. It uses the
        /// same exact-match chain and empty-string fallback, and every result is a non-null
        /// literal.
        /// </summary>
        public string Unescape(string key)
        {
            if (key == "grgm")
            {
                return "„две празни концентрични окръжности“";
            }
            if (key == "prln")
            {
                return "„една запълнена окръжност“";
            }
            if (key == "nrln")
            {
                // The longest quoted description, one large empty circle containing a smaller
                // filled one. It is returned as a single line with no embedded line breaks.
                return "„една голяма празна окръжност съдържаща една по-малка запълнена окръжност“";
            }
            if (key == "pqmm")
            {
                // Unlike the quoted entries above, this returns an unquoted two-sentence
                // instruction for creating a module by pressing, dragging to the wanted size and
                // lifting the finger. It is returned exactly as written, with no line breaks.
                return "Натискаме с пръст и плъзгаме докато получим желания размер на модула. Вдигаме пръста и модулът е създанен и готов за работа.";
            }
            // Keys not matched above, including null and keys that belong to Normalize or Escape,
            // produce an empty string here.
            return "";

        }
    }
}
