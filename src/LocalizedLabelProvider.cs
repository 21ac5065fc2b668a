/*
 * Maps short string keys to fixed Hindi display text through three switch-based lookups, and each
 * lookup returns an empty string for any key it does not list. Normalize holds most of the
 * entries; a group of its keys builds a two-line label from a Hindi language name,
 * Environment.NewLine and the result of GetLanguageName for the same key, and two keys return only
 * that call's result. Escape returns quoted gesture words, and Unescape returns longer descriptive
 * sentences. The lookups keep no fields of their own, so after construction they can be called in
 * any order.
 */
using System;

namespace DalraVel
{
    /// <summary>
    /// Serves label text for a fixed key set, and the base class is built with a command value and
    /// a storage client at construction.
    /// </summary>
    public class LocalizedLabelProvider : ResourceLoaderBase, ITextTransformer
    {
        /// <summary>
        /// Forwards Command.Option8 and the supplied storage client unchanged to the
        /// ResourceLoaderBase constructor, and adds nothing else.
        /// </summary>
        public LocalizedLabelProvider(IStorageClient storageClient) :
            base(Command.Option8, storageClient)
        {
        }

        /// <summary>
        /// Looks up a label by exact, case-sensitive ordinal match on the whole key, because C#
        /// string switches compare that way. For example, "dbrn" matches but "DBRN" or "dbrn "
        /// falls to the default. A null key matches no case and also yields "".
        /// </summary>
        public string Normalize(string key)
        {
            switch (key)
            {
                // The @ prefix only changes how backslashes are read. None of these literals
                // contain one, so verbatim and plain literals here produce identical values and
                // can be mixed freely.
                case "dbrn": return @"सरल मेनू";
                case "gdgm": return "\u00A0शिक्षण";
                case "pcgm": return "\u00A0पूर्ण आकार";
                case "ncgm": return "बायाँ";
                case "mcgm": return "ऊपर";
                case "lcgm": return "ऊपर बायाँ";
                case "dcgm": return @"सबसे ऊपर";
                case "rcgm": return "पीछे";
                case "flqn": return @"भाषा";
                // Builds a two-line result. For key "dlqn" the value is the Hindi name, then
                // "\r\n" on Windows or "\n" elsewhere, then whatever GetLanguageName("dlqn")
                // returns. The same pattern repeats for the keys that follow.
                case "dlqn": return @"अरबी भाषा" + System.Environment.NewLine + GetLanguageName(key);
                case "ngqn": return @"बुल्गारियाई" + System.Environment.NewLine + GetLanguageName(key);
                case "mgqn": return @"चीनी भाषा" + System.Environment.NewLine + GetLanguageName(key);
                case "lgqn": return @"अंग्रेज़ी भाषा" + System.Environment.NewLine + GetLanguageName(key);
                case "ggqn": return @"फ़्रांसीसी भाषा" + System.Environment.NewLine + GetLanguageName(key);
                case "hgqn": return @"जर्मन भाषा" + System.Environment.NewLine + GetLanguageName(key);
                // Unlike its neighbours, this key and the next return only the GetLanguageName
                // result, with no Hindi prefix and no line break.
                case "fgqn": return GetLanguageName(key);
                case "dgqn": return GetLanguageName(key);
                case "cgqn": return @"इतालवी भाषा" + System.Environment.NewLine + GetLanguageName(key);
                case "rgqn": return @"जापानी भाषा" + System.Environment.NewLine + GetLanguageName(key);
                case "phqn": return @"पॉर्चगीज़ भाषा" + System.Environment.NewLine + GetLanguageName(key);
                case "mhqn": return @"रूमानियाई भाषा" + System.Environment.NewLine + GetLanguageName(key);
                case "lhqn": return @"रशन भाषा" + System.Environment.NewLine + GetLanguageName(key);
                case "hhqn": return @"स्पैनिश भाषा" + System.Environment.NewLine + GetLanguageName(key);
                case "fhmp": return @"परदा";
                case "nqmm": return "संकेत";
                case "nbh": return @"बग ट्रैकर";
                case "qnmn": return "स्थिति";
                case "gqnn": return "उच्चतम";
                case "cpmn": return @"छिपा दना";
                case "qcfn": return @"वापस लौटाना";
                case "hmc": return "समाप्त";
                case "ggd": return @"नहीं";
                case "mdln": return @"हाँ";
                case "dgcp": return @"कोना छिपा दना";
                case "qdrn": return "कोना दिखावा";
                case "fcpn": return "प्रस्ताव करना";
                case "qnf": return "रूप देना बटन";
                case "dmf": return "पूर्ण";
                case "frf": return @"स्ट्रोक";
                case "bcf": return "विस्तार";
                // Several distinct keys return the same text. Each case is independent, so editing
                // one key's value leaves the others unchanged.
                case "hbln": return "अपारदर्शिता";
                case "bccp": return "अपारदर्शिता";
                case "lcfm": return "अपारदर्शिता";
                case "prc": return "उत्तरोत्तर रंग बदली";
                case "fmlp": return "निरन्तर प्रादर्शी";
                case "qgg": return "चेतन";
                case "qrc": return "रूपरंग";
                case "mrc": return "बिस्क";
                case "lrc": return "काला रंग";
                case "grc": return "मूँगिया रंग";
                case "frc": return "धुंधला रंग";
                case "drc": return @"खाकी रंग";
                case "mbc": return "बनफशी रंग";
                case "cqrp": return "रूपरंग";
                case "pprp": return "आम";
                case "qprp": return "धातु";
                case "pmdn": return "हाल सुरक्षित करो";
                case "hcfn": return "हाल वापस लौटाना";
                case "mpdn": return @"चक्कर बंद";
                case "gpdn": return "चक्कर खुला";
                case "pbfp": return "ताला लगाना";
                case "dngp": return "निर्गम";
                case "mfgm": return @"निकालना";
                case "rfhm": return "उपयोगकर्ता";
                case "qqh": return @"नई";
                case "lbnm": return @"टैब";
                case "rpmm": return @"मॉड्यूल";
                case "llmp": return @"उपयोगकर्ता";
                case "bmr": return @"विन्यास";
                case "hgr": return @"चित्रपट";
                case "ggr": return @"रंग";
                case "lgr": return "बटन";
                case "gbmp": return @"डिलीट";
                case "rgfn": return @"विन्यास";
                case "lffm": return @"वाल्यूम";
                case "qgrp": return @"इन्फो";
                case "rqnn": return @"उच्चतम";
                case "qbrp": return @"अंदर";
                case "hdl": return "जोड़ना चलना";
                case "drl": return @"जोड़ना";
                case "hrgn": return "चलना";
                case "cnh": return @"पीछे अपारदर्शिता";
                case "rfc": return @"रंग आंकना";
                case "pglm": return @"अपारदर्शिता";
                case "bfgn": return @"अपारदर्शिता";
                case "mqfm": return @"अपारदर्शिता";
                case "nfh": return @"पर निशान लगाना";
                case "gph": return @"पीछे";
                case "bqlm": return "रंग";
                case "hplm": return "फोल्डर रंग";
                case "mplm": return "नत्थी रंग";
                case "hrd": return "अंतर";
                case "hqnp": return "प्रति";
                case "rfmp": return "चीरा";
                case "mrg": return @"आगे बढ़ाना";
                case "qrg": return @"आगे बढ़ाना";
                case "rmhp": return @"आगे बढ़ाना";
                case "llhp": return "इष्ट";
                case "dmbn": return "सोना";
                case "plbn": return "सोना";
                case "fbdp": return "जाकर";
                case "fmfp": return @"सारा खुला";
                case "gmfp": return "सारा संकृत";
                case "fhlm": return "स्ट्रोक";
                case "qlfp": return "अक्षर";
                case "blfp": return "तिरछे अक्षर";
                case "fgfp": return "आकार";
                case "dbdp": return "जाकर";
                case "cfcp": return "इतिहास";
                case "dlrp": return "जानकारी";
                case "cbqn": return "मेड़";
                case "nqpn": return "सूची";
                case "gqpn": return "पृष्ठ स्मृति";
                case "nmpn": return "संसाधन";
                // These longer keys share a common start, but the switch does no prefix matching.
                // Each full key needs its own case, and any other variant returns "".
                case "ggmnqrh": return @"दिखाई देना";
                case "ggmnprqn": return @"दिखाई देना";
                case "ggmnhbfn": return @"दिखाई देना";
                case "ggmnfggm": return @"दिखाई देना";
                case "pldm": return @"समूह";
                case "mldm": return @"समूह";
                case "lldm": return @"समूह";
                case "gbpn": return @"नेता";
                case "qlln": return @"छिपा देना";
                case "fpln": return @"नई फोल्डर";
                // Four separate keys map to one string. Adding another variant means adding
                // another case, since there is no pattern rule.
                case "qflnfll": return @"न वाल्यूम";
                case "qflncgl": return @"न वाल्यूम";
                case "qflnnhl": return @"न वाल्यूम";
                case "qflndhl": return @"न वाल्यूम";
                case "pdgp": return "गंतव्य";
                case "dbln": return @"खिलना";
                case "nmgn": return @"जीन इत्यादि की गद्दी";
                case "ghgn": return "चिपकाना";
                case "chgn": return @"विराम";
                case "dcgn": return @"चलना";
                case "cmhn": return @"पहला";
                case "nrhn": return @"पुनः भरना";
                case "lffp": return "आगे बढ़ाना";
                case "hnfngng": return @"फिर करना या दोहराना";
                case "hnfnqrln": return @"फिर करना या दोहराना";
                case "glfn": return @"मूल समानुपात";
                case "hlfn": return @"मूल आकार";
                case "mrfn": return @"वापस";
                case "hrfn": return "उल्टा फिराना";
                case "dqdn": return "घुमाना";
                case "rqdn": return "पीछे घुमाना";
                case "lqfp": return "पलटना";
                case "bldn": return @"क्षितिज के समांतर दिशा में बदलना";
                case "qgdn": return @"मीनू";
                case "ngdn": return @"ढलकना";
                case "pgdn": return "अपारदर्शिता";
                case "mgdn": return "माध्यम से पास या दूर जाना";
                case "phdn": return @"क्षितिज के सीधा दिशा में बदलना";
                case "nhdn": return @"मीनू";
                case "lhdn": return @"ढलकना";
                case "mhdn": return @"अपारदर्शिता";
                case "ghdn": return @"माध्यम से पास या दूर जाना";
                case "cfdn": return "चुनना";
                case "pdrn": return "मिश्रित करना";
                case "rgpm": return "रुकना";
                case "lfgm": return @"निकालना";
                case "hqhm": return "अचयनित";
                // This is the same one-label-per-variant layout as above, with four keys returning
                // identical text.
                case "nffmfll": return "पसार";
                case "nffmcgl": return "पसार";
                case "nffmnhl": return "पसार";
                case "nffmdhl": return "पसार";
                case "fqfm": return "वीडियो";
                // Values may mix Latin and Devanagari text, and they are returned exactly as
                // written.
                case "gflm": return "टेक्स्ट UTF8";
                case "hrcp": return "HTML दस्तावेज";
                case "dfgn": return "चित्र";
                case "bfmn": return "गाना";
                case "lmgp": return "अन्वेषक";
                case "bdfm": return "वेब ब्राउज़र";
                case "fbgm": return "एक रंग";
                case "rbgm": return "एक रंग भरना";
                case "pbdp": return "गूगल";
                case "rcdm": return "वाइफ़ी";
                case "rqcm": return "यूटूब";
                case "rrdp": return "पीछे";
                case "brdp": return "आगे बढ़ाना";
                case "lchn": return "ताजा करना";
                case "qhpm": return "लादना रुकना";
                case "rbdp": return "इन्टर्नेट अड्रेस पर जाना";
                case "mmlm": return "संरेखण";
                case "dnlm": return "संरेखण";
                case "gcg": return "श्रव्य";
                case "fnnm": return "उपशीर्षक";
                case "blnm": return "भाषा";
                case "llnm": return "चलता हुआ";
                case "cnnm": return "सारा";
                case "hlnm": return "चलता हुआ";
                case "pmnm": return "सारा";
                case "bnnm": return "समकालिक होना";
                case "cgnm": return "प्रस्ताव करना";
                case "lhnm": return "संरेखण";
                case "ppnm": return "भाग";
                case "clfp": return "अक्षर";
                case "nhfp": return "आकार";
                case "bplm": return "रंग";
                case "lnh": return "पीछे";
                case "dhnm": return "प्रति संतुलित करना";
                case "dcg": return "भाषा";
                // Any unlisted key falls here. Callers receive "" rather than null or an
                // exception, so an unknown key and an intentionally blank label look the same.
                default: return "";
            }
        }

        /// <summary>
        /// Returns gesture words with single quotes as part of the string itself, so callers get
        /// the quote marks without adding them. Matching follows the same exact, case-sensitive
        /// rule as Normalize.
        /// </summary>
        public string Escape(string key)
        {
            // Only three keys are recognised, and they are separate from the Normalize keys.
            // Passing a Normalize key here returns "".
            switch (key)
            {
                case "qqmm": return @"'ठोकना'";
                case "dglp": return "'दो बार ठोकना'";
                case "mmhn": return "'दबाव और रखना'";
                default: return "";
            }
        }

        /// <summary>
        /// Returns full descriptive sentences rather than short labels, and uses its own small key
        /// set with the same exact matching.
        /// </summary>
        public string Unescape(string key)
        {
            // A null key reaches the default branch, as in the other two lookups.
            switch (key)
            {
                // The returned text is a complete phrase, so callers can display it directly
                // without joining other entries.
                case "grgm": return "दो ख़ाली संकेन्द्रित चक्कर";
                case "prln": return "एक भरा हुआ चक्कर";
                case "nrln": return "एक खाली बड़ी चक्कर और एक छोटा भरा हुआ चक्कर अंदर";
                case "pqmm": return "Touch with finger and slide until the desired size of the module is obtained. Raise the finger and the module will be set up and ready for use.";
                // Unknown keys give an empty string here too, which keeps all three lookups
                // consistent for callers that test for "".
                default: return "";
            }
        }
    }
}
