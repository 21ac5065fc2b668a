/*
 * Maps short fixed keys to display labels, nearly all in Devanagari script, through three
 * independent lookup methods. Each method compares the key against string literals in order and
 * returns the first match's text, or an empty string when nothing matches. The class keeps no
 * fields of its own. The constructor only hands a storage client and a fixed command value to the
 * base, so the lookups can be called in any order and any number of times. Only the language
 * entries in Normalize depend on anything outside the literals: they call GetLanguageName with the
 * same key.
 */
using System;
namespace DalraVel
{
    /// <summary>
    /// Holds no instance fields, so two instances built with different storage clients return
    /// identical text from every branch that returns a plain literal.
    /// </summary>
    public class StringResources : ResourceLoaderBase, ITextTransformer
    {
        /// <summary>
        /// Only forwards its arguments: the given storage client and the constant Command.Option7
        /// go to the base constructor unchecked, so a null client reaches the base as passed.
        /// </summary>
        public StringResources(IStorageClient storageClient) : base(Command.Option7, storageClient)
        {

        }
        /// <summary>
        /// A linear chain of ordinal, case-sensitive equality tests where the first match wins, so
        /// a repeated key further down could never be reached. A null key fails every == test
        /// without throwing and falls through to the empty string, as does a key differing only in
        /// case, e.g. "DBRN" instead of "dbrn".
        /// </summary>
        public string Normalize(string key)
        {
            if (key == "dbrn")
            {
                return "सरल मेनू";
            }
            if (key == "gdgm")
            {
                return "फुल";
            }
            if (key == "pcgm")
            {
                return "फुल साइज़";
            }
            if (key == "ncgm")
            {
                return "\u00A0लेफ्ट";
            }
            if (key == "mcgm")
            {
                return "टाप";
            }
            if (key == "lcgm")
            {
                return "टाप लेफ्ट";
            }
            if (key == "dcgm")
            {
                return "आन टाप";
            }
            if (key == "rcgm")
            {
                return "आन बैक";
            }
            // flqn, blnm and dcg are separate keys that all return the same label, so editing the
            // text of one leaves the others unchanged.
            if (key == "flqn")
            {
                return "लैंगग्वज";
            }
            if (key == "dlqn")
            {
                // Language entries build two lines: a fixed label, Environment.NewLine, then
                // GetLanguageName(key). NewLine is "\r\n" on Windows and "\n" elsewhere, so a
                // 5-character label and a 7-character name give 14 characters on Windows and 13 on
                // Linux.
                return "ऐरबिक" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "ngqn")
            {
                return "बल्गेरीअन" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "mgqn")
            {
                return "चाइनीज़" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "lgqn")
            {
                return "इंगग्लिश" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "ggqn")
            {
                // Here the no-break space leads the first line only; the second line, from
                // GetLanguageName, follows the platform line break as in the other language
                // entries.
                return "\u00A0फ्रेन्च" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "hgqn")
            {
                return "जर्मन" + System.Environment.NewLine + GetLanguageName(key);
            }
            // fgqn and dgqn return the GetLanguageName result alone, with no label and no line
            // break, so their text is whatever that call yields, on one line unless it contains
            // breaks itself.
            if (key == "fgqn")
            {
                return GetLanguageName(key);
            }
            if (key == "dgqn")
            {
                return GetLanguageName(key);
            }
            if (key == "cgqn")
            {
                return "इटैल्यन" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "rgqn")
            {
                return "जैपनीज़" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "phqn")
            {
                return "पॉर्चगीज़" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "mhqn")
            {
                return "रोमेनीअन" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "lhqn")
            {
                return "रशन" + System.Environment.NewLine + GetLanguageName(key);
            }
            if (key == "hhqn")
            {
                return "स्पैनिश" + System.Environment.NewLine + GetLanguageName(key);
            }
            // From this branch to the end of the method every result is a fixed literal, so the
            // output depends on the key alone and never on the storage client.
            if (key == "fhmp")
            {
                return "परदा";
            }
            if (key == "nqmm")
            {
                return "हिन्ट";
            }
            // Keys are not a fixed length: nbh has three letters and later ones such as ggmnqrh
            // have seven, so a caller cannot validate keys by length.
            if (key == "nbh")
            {
                return "बग ट्रैकर";
            }
            if (key == "qnmn")
            {
                return "स्थिति";
            }
            if (key == "gqnn")
            {
                return "मैक्स";
            }
            if (key == "cpmn")
            {
                return "हाइड";
            }
            if (key == "qcfn")
            {
                return "रिस्टॉर";
            }
            if (key == "hmc")
            {
                return "क्लोस";
            }
            // Another value that begins with a no-break space; comparing it to the same word
            // without the prefix gives false.
            if (key == "ggd")
            {
                return "\u00A0नो";
            }
            if (key == "mdln")
            {
                return "येस";
            }
            if (key == "dgcp")
            {
                return "हाइड कॉर्नर";
            }
            if (key == "qdrn")
            {
                return "शो";
            }
            if (key == "fcpn")
            {
                return "मूव";
            }
            if (key == "qnf")
            {
                return "कन्फिग्यर बटन";
            }
            if (key == "dmf")
            {
                return "फिल";
            }
            if (key == "frf")
            {
                return "स्ट्रोक";
            }
            if (key == "bcf")
            {
                return "साइज़";
            }
            // hbln, bccp and lcfm return identical text, as do pglm, bfgn, mqfm, pgdn and mhdn
            // further down; each key has its own branch, so a shared wording change must be made
            // in every branch.
            if (key == "hbln")
            {
                return "ओपैसटी";
            }
            if (key == "bccp")
            {
                return "ओपैसटी";
            }
            if (key == "lcfm")
            {
                return "ओपैसटी";
            }
            if (key == "prc")
            {
                return "ऐनमट कलर";
            }
            if (key == "fmlp")
            {
                return "डिस्प्ले ऑल्वेज़";
            }
            if (key == "qgg")
            {
                return "ऐनमट";
            }
            if (key == "qrc")
            {
                return "थीम";
            }
            if (key == "mrc")
            {
                return "बिस्क";
            }
            if (key == "lrc")
            {
                return "ब्लैक";
            }
            if (key == "grc")
            {
                return "कॉरल";
            }
            if (key == "frc")
            {
                return "ग्रे";
            }
            if (key == "drc")
            {
                return "काकी";
            }
            if (key == "mbc")
            {
                return "वाइअलिट";
            }
            // cqrp repeats the label returned for qrc; the two keys are independent and either can
            // change without affecting the other.
            if (key == "cqrp")
            {
                return "थीम";
            }
            if (key == "pprp")
            {
                return "आम";
            }
            if (key == "qprp")
            {
                return "धातु";
            }
            // pmdn and hcfn, like mpdn and gpdn below, are separate keys whose labels share a
            // second word; nothing ties the pairs together in code.
            if (key == "pmdn")
            {
                return "सेव स्टेट";
            }
            if (key == "hcfn")
            {
                return "रिस्टॉर स्टेट";
            }
            if (key == "mpdn")
            {
                return "रोटेशन लाक्ट";
            }
            if (key == "gpdn")
            {
                return "रोटेशन अन्लाक्ट";
            }
            if (key == "pbfp")
            {
                return "ताला लगाना";
            }
            if (key == "dngp")
            {
                // Here the no-break space trails the word instead of leading it, and it counts in
                // the result's Length: a 5-letter word would give Length 6.
                return "एग्ज़िट\u00A0";
            }
            if (key == "mfgm")
            {
                return "डिलीट";
            }
            if (key == "rfhm")
            {
                return "यूज़र";
            }
            if (key == "qqh")
            {
                return "नई";
            }
            if (key == "lbnm")
            {
                return "टैब";
            }
            if (key == "rpmm")
            {
                return "मॉड्यूल";
            }
            if (key == "llmp")
            {
                return "उपयोगकर्ता";
            }
            if (key == "bmr")
            {
                return "विन्यास";
            }
            if (key == "hgr")
            {
                return "चित्रपट";
            }
            if (key == "ggr")
            {
                return "रंग";
            }
            if (key == "lgr")
            {
                return "बटन";
            }
            // gbmp repeats the text of mfgm and, further down, lfgm; three keys, one label, three
            // branches to edit.
            if (key == "gbmp")
            {
                return "डिलीट";
            }
            if (key == "rgfn")
            {
                return "विन्यास";
            }
            if (key == "lffm")
            {
                return "वाल्यूम";
            }
            if (key == "qgrp")
            {
                return "इन्फो";
            }
            if (key == "rqnn")
            {
                return "मैक्स";
            }
            if (key == "qbrp")
            {
                return "इन्साइड";
            }
            if (key == "hdl")
            {
                return "ऐड प्ले";
            }
            if (key == "drl")
            {
                return "ऐड";
            }
            if (key == "hrgn")
            {
                return "प्ले";
            }
            if (key == "cnh")
            {
                return "बैक्ग्राउन्ड ओपैसटी";
            }
            if (key == "rfc")
            {
                return "कलर वैल्यू";
            }
            if (key == "pglm")
            {
                return "ओपैसटी";
            }
            if (key == "bfgn")
            {
                return "ओपैसटी";
            }
            if (key == "mqfm")
            {
                return "ओपैसटी";
            }
            if (key == "nfh")
            {
                return "मार्क";
            }
            if (key == "gph")
            {
                return "बैक्ग्राउन्ड";
            }
            if (key == "bqlm")
            {
                return "कलर";
            }
            if (key == "hplm")
            {
                return "फोल्डर कलर";
            }
            if (key == "mplm")
            {
                return "फाइल";
            }
            if (key == "hrd")
            {
                return "स्पेसिंग";
            }
            if (key == "hqnp")
            {
                return "कापी";
            }
            if (key == "rfmp")
            {
                return "कट";
            }
            // mrg, qrg, rmhp, lffp and brdp all return this same label, so the text alone cannot
            // tell a caller which key produced it.
            if (key == "mrg")
            {
                return "फॉर्वर्ड";
            }
            if (key == "qrg")
            {
                return "फॉर्वर्ड";
            }
            if (key == "rmhp")
            {
                return "फॉर्वर्ड";
            }
            if (key == "llhp")
            {
                return "फेवरिट";
            }
            // dmbn and plbn, like fbdp and dbdp below, are pairs of keys with identical results.
            if (key == "dmbn")
            {
                return "स्लीप";
            }
            if (key == "plbn")
            {
                return "स्लीप";
            }
            if (key == "fbdp")
            {
                return "गो टू";
            }
            if (key == "fmfp")
            {
                return "ऑल ओपन";
            }
            if (key == "gmfp")
            {
                return "ऑल क्लोज़्ड";
            }
            if (key == "fhlm")
            {
                return "स्ट्रोक";
            }
            if (key == "qlfp")
            {
                return "फान्ट";
            }
            if (key == "blfp")
            {
                return "आइटैलिक";
            }
            if (key == "fgfp")
            {
                return "साइज़";
            }
            if (key == "dbdp")
            {
                return "गो टू";
            }
            if (key == "cfcp")
            {
                return "हिस्टरी";
            }
            if (key == "dlrp")
            {
                return "इन्फो";
            }
            if (key == "cbqn")
            {
                return "लाइन";
            }
            if (key == "nqpn")
            {
                return "लिस्ट";
            }
            if (key == "gqpn")
            {
                return "बुक्मार्क";
            }
            if (key == "nmpn")
            {
                return "रीसॉर्सिज़";
            }
            // Keys sharing the ggmn prefix are still matched whole; there is no prefix or pattern
            // matching, so "ggmn" alone or "ggmnxyz" returns the empty string.
            if (key == "ggmnqrh")
            {
                return "शो";
            }
            if (key == "ggmnprqn")
            {
                return "शो";
            }
            if (key == "ggmnhbfn")
            {
                return "शो";
            }
            if (key == "ggmnfggm")
            {
                return "शो";
            }
            if (key == "pldm")
            {
                return "समूह";
            }
            if (key == "mldm")
            {
                return "समूह";
            }
            if (key == "lldm")
            {
                return "समूह";
            }
            if (key == "gbpn")
            {
                return "नेता";
            }
            if (key == "qlln")
            {
                return "हाइड";
            }
            if (key == "fpln")
            {
                return "न्यू";
            }
            // The qfln… family of four keys returns one label, and so does the nffm… family
            // further down; each member must be matched exactly, suffix included.
            if (key == "qflnfll")
            {
                return "नो वाल्यूम";
            }
            if (key == "qflncgl")
            {
                return "नो वाल्यूम";
            }
            if (key == "qflnnhl")
            {
                return "नो वाल्यूम";
            }
            if (key == "qflndhl")
            {
                return "नो वाल्यूम";
            }
            if (key == "pdgp")
            {
                return "टार्गट";
            }
            if (key == "dbln")
            {
                return "ओपन";
            }
            if (key == "nmgn")
            {
                return "पैडिंग";
            }
            if (key == "ghgn")
            {
                return "पेस्ट";
            }
            if (key == "chgn")
            {
                return "पॉज़";
            }
            if (key == "dcgn")
            {
                return "प्ले";
            }
            if (key == "cmhn")
            {
                return "प्रीवीअस";
            }
            if (key == "nrhn")
            {
                return "रीलोड";
            }
            if (key == "lffp")
            {
                return "फॉर्वर्ड";
            }
            // Both hnfn… keys return the same label; they differ in length (seven and eight
            // letters) and are matched as whole strings.
            if (key == "hnfngng")
            {
                return "रिपीट";
            }
            if (key == "hnfnqrln")
            {
                return "रिपीट";
            }
            if (key == "glfn")
            {
                return "अरिजनल प्रपॉर्शन";
            }
            if (key == "hlfn")
            {
                return "अरिजनल साइज़";
            }
            if (key == "mrfn")
            {
                return "रिटर्न";
            }
            if (key == "hrfn")
            {
                return "रीवाइन्ड";
            }
            if (key == "dqdn")
            {
                return "रोटेट";
            }
            if (key == "rqdn")
            {
                return "रोटेट\u00A0ब्लैक";
            }
            if (key == "lqfp")
            {
                return "फ्लिप";
            }
            if (key == "bldn")
            {
                // Same joined-by-no-break-space form as rqdn; phdn below uses an ordinary space,
                // so the two labels split differently on ' '.
                return "चेन्ज\u00A0हॉरिज़ान्टली";
            }
            if (key == "qgdn")
            {
                return "कार्ड";
            }
            if (key == "ngdn")
            {
                return "स्लाइड";
            }
            if (key == "pgdn")
            {
                return "ओपैसटी";
            }
            if (key == "mgdn")
            {
                return "ज़ूम";
            }
            if (key == "phdn")
            {
                return "चेन्ज वर्टिक्ली";
            }
            if (key == "nhdn")
            {
                return "कार्ड";
            }
            if (key == "lhdn")
            {
                return "स्लाइड";
            }
            if (key == "mhdn")
            {
                return "ओपैसटी";
            }
            if (key == "ghdn")
            {
                return "ज़ूम";
            }
            if (key == "cfdn")
            {
                return "सलेक्ट";
            }
            if (key == "pdrn")
            {
                return "मिक्स";
            }
            if (key == "rgpm")
            {
                return "स्टाप";
            }
            if (key == "lfgm")
            {
                return "डिलीट";
            }
            if (key == "hqhm")
            {
                return "अन";
            }
            // nffmfll, nffmcgl, nffmnhl and nffmdhl mirror the qfln… suffixes above and return one
            // shared label.
            if (key == "nffmfll")
            {
                return "वाल्यूम";
            }
            if (key == "nffmcgl")
            {
                return "वाल्यूम";
            }
            if (key == "nffmnhl")
            {
                return "वाल्यूम";
            }
            if (key == "nffmdhl")
            {
                return "वाल्यूम";
            }
            if (key == "fqfm")
            {
                return "विडीओ";
            }
            if (key == "gflm")
            {
                return "टेक्स्ट";
            }
            if (key == "hrcp")
            {
                return "डाक्यमेन्ट";
            }
            if (key == "dfgn")
            {
                return "फोटो";
            }
            if (key == "bfmn")
            {
                return "म्यूज़िक";
            }
            if (key == "lmgp")
            {
                return "इक्स्प्लॉरर";
            }
            if (key == "bdfm")
            {
                return "वेब";
            }
            if (key == "fbgm")
            {
                return "यूनफॉर्म";
            }
            if (key == "rbgm")
            {
                return "फिल यूनफॉर्म";
            }
            if (key == "pbdp")
            {
                return "गूगल";
            }
            if (key == "rcdm")
            {
                return "वाइफ़ी";
            }
            if (key == "rqcm")
            {
                return "यूटूब";
            }
            if (key == "rrdp")
            {
                return "बैक";
            }
            if (key == "brdp")
            {
                return "फॉर्वर्ड";
            }
            if (key == "lchn")
            {
                return "रिफ्रेश";
            }
            if (key == "qhpm")
            {
                return "लोडिंग";
            }
            if (key == "rbdp")
            {
                return "गो टू इन्टर्नेट";
            }
            if (key == "mmlm")
            {
                return "अलाइन";
            }
            if (key == "dnlm")
            {
                return "अलाइन";
            }
            if (key == "gcg")
            {
                return "आडीओ";
            }
            if (key == "fnnm")
            {
                return "सब्टाइटल";
            }
            if (key == "blnm")
            {
                return "लैंगग्वज";
            }
            // llnm and hlnm return the same label, as do cnnm and pmnm below; the chain stores
            // each pair twice.
            if (key == "llnm")
            {
                return "करन्ट";
            }
            if (key == "cnnm")
            {
                return "ऑल";
            }
            if (key == "hlnm")
            {
                return "करन्ट";
            }
            if (key == "pmnm")
            {
                return "ऑल";
            }
            if (key == "bnnm")
            {
                return "सिंगक्रनाइज़";
            }
            if (key == "cgnm")
            {
                return "मूव";
            }
            if (key == "lhnm")
            {
                return "अलाइन";
            }
            if (key == "ppnm")
            {
                return "पार्ट्स";
            }
            // clfp repeats qlfp's label, and nhfp repeats that of bcf and fgfp; again separate
            // keys, same literal.
            if (key == "clfp")
            {
                return "फान्ट";
            }
            if (key == "nhfp")
            {
                return "साइज़";
            }
            if (key == "bplm")
            {
                return "कलर";
            }
            if (key == "lnh")
            {
                return "बैक्ग्राउन्ड";
            }
            if (key == "dhnm")
            {
                return "ऑफ्सेट";
            }
            // Last key tested: any key reaching here has already failed 200 comparisons, and an
            // unknown key costs all 201 before the empty fallback.
            if (key == "dcg")
            {
                return "लैंगग्वज";
            }
            // No literal branch returns an empty string. An empty result therefore means no key
            // matched, or the key was fgqn or dgqn and GetLanguageName itself gave an empty
            // string.
            return "";
        }
        /// <summary>
        /// Does no character escaping: it is a three-entry lookup like Normalize. Each match
        /// returns a label wrapped in single quote characters that belong to the value, so a caller
        /// that adds its own quotes doubles them.
        /// </summary>
        public string Escape(string key)
        {
            if (key == "qqmm")
            {
                return "'टैप'";
            }
            if (key == "dglp")
            {
                return "'डबल'";
            }
            if (key == "mmhn")
            {
                return "'प्रेस अन्ड होल्ड'";
            }
            // Any other key, including every key Normalize knows, yields the empty string here,
            // because the three methods share no table.
            return "";
        }
        /// <summary>
        /// A fixed four-entry lookup, not the inverse of Escape: passing it an Escape result, or
        /// Escape's keys, returns the empty string.
        /// </summary>
        public string Unescape(string key)
        {
            if (key == "grgm")
            {
                return "टू एम्प्टी कन्सेन्ट्रिक सर्कल";
            }
            if (key == "prln")
            {
                return "वन फिल्ड सर्कल";
            }
            if (key == "nrln")
            {
                return "वन एम्प्टी सर्कल अन्ड वन";
            }
            if (key == "pqmm")
            {
                // The only English literal here and by far the longest value, made of two
                // sentences. A caller sizing a field from these labels must allow for it.
                return "Touch with finger and slide until the desired size of the module is obtained. Raise the finger and the module will be set up and ready for use.";
            }
            // Reached for null, unknown or differently cased keys, exactly as in the other two
            // methods.
            return "";
        }
    }
}
