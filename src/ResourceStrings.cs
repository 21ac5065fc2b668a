/*
 * Maps short fixed keys to display text for a user interface, and returns an empty string when a
 * key is unknown. ResourceStrings keeps three separate key sets behind three lookup methods.
 * Normalize covers the large set of labels, and some of these join a base word to text fetched
 * from GetLanguageName. Escape returns quoted gesture names, and Unescape returns quoted shape
 * descriptions and one set of instructions. Each method compares the key against its literals one
 * by one using exact, case-sensitive matching, so the same key can give different results
 * depending on which method is called.
 */
namespace DalraVel {
/// <summary>
/// The class declares no fields. The three lookup methods therefore depend only on the key and, for
/// the language entries, on whatever GetLanguageName returns.
/// </summary>
public class ResourceStrings : ResourceLoaderBase, ITextTransformer {
    /// <summary>
    /// The body is empty: Command.Option4 and the storage client go straight to the base
    /// constructor, which does all construction work.
    /// </summary>
    public ResourceStrings(IStorageClient storage): base (Command.Option4, storage) { }

    /// <summary>
    /// Tests the key against each literal in turn and returns on the first equal one. String == is
    /// ordinal and case-sensitive, so "DBRN" or " dbrn" falls through to the empty result. A null
    /// key equals no literal and also yields "". Because the first match wins, a new entry whose
    /// key already appears above would never be reached, so keep keys unique.
    /// </summary>
    public string Normalize(string key) {
        // Lookup cost grows with position. A key near the end, such as "dcg", is compared with
        // every earlier literal before it matches, while "dbrn" matches on the first test.
        if(key =="dbrn") { return "simple menu"; }
        if(key =="gdgm") { return "tutorial"; }
        if(key =="pcgm") { return "full size"; }
        if(key =="ncgm") { return "left"; }
        if(key =="mcgm") { return "top"; }
        if(key =="lcgm") { return "top-left"; }
        if(key =="dcgm") { return "on top"; }
        if(key =="rcgm") { return "on back"; }
        if(key =="flqn") { return "lang"; }
        // Language entries build two-line text: the base word, then Environment.NewLine (carriage
        // return plus line feed on Windows, a single line feed elsewhere), then the value
        // GetLanguageName returns for the same key. For "dlqn" the result is "arabic", a line
        // break, then that value.
        if(key =="dlqn") { return "arabic"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="ngqn") { return "bulgarian"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="mgqn") { return "chinese"+System.Environment.NewLine+GetLanguageName(key); }
        // Unlike its neighbours, this entry returns GetLanguageName's result alone, with no base
        // word or line break in front.
        if(key =="lgqn") { return GetLanguageName(key); }
        if(key =="ggqn") { return "french"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="hgqn") { return "german"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="fgqn") { return "hindi"+System.Environment.NewLine+GetLanguageName(key); }
        // "fgqn" and "dgqn" produce the same base word. Only what GetLanguageName returns for each
        // key can make the two results differ.
        if(key =="dgqn") { return "hindi"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="cgqn") { return "italian"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="rgqn") { return "japanese"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="phqn") { return "portuguese"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="mhqn") { return "romanian"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="lhqn") { return "russian"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="hhqn") { return "spanish"+System.Environment.NewLine+GetLanguageName(key); }
        if(key =="fhmp") { return "curtain"; }
        if(key =="nqmm") { return "tap hints"; }
        if(key =="nbh") { return "bug tracker"; }
        if(key =="qnmn") { return "status"; }
        if(key =="gqnn") { return "max"; }
        if(key =="cpmn") { return "hide"; }
        if(key =="qcfn") { return "restore"; }
        if(key =="hmc") { return "close"; }
        if(key =="ggd") { return "no"; }
        if(key =="mdln") { return "yes"; }
        if(key =="dgcp") { return "hide corners"; }
        if(key =="qdrn") { return "show corners"; }
        if(key =="fcpn") { return "move"; }
        if(key =="qnf") { return "configure button"; }
        if(key =="dmf") { return "fill"; }
        if(key =="frf") { return "contour"; }
        if(key =="bcf") { return "size"; }
        // Several distinct keys share one text, as these three "opacity" entries do. Callers that
        // need to tell such entries apart must keep the key rather than compare the returned text.
        if(key =="hbln") { return "opacity"; }
        if(key =="bccp") { return "opacity"; }
        if(key =="lcfm") { return "opacity"; }
        if(key =="prc") { return "animate color"; }
        if(key =="fmlp") { return "display always on"; }
        if(key =="qgg") { return "animate"; }
        if(key =="qrc") { return "theme"; }
        if(key =="mrc") { return "bisque"; }
        if(key =="lrc") { return "black"; }
        if(key =="grc") { return "coral"; }
        if(key =="frc") { return "gray"; }
        if(key =="drc") { return "khaki"; }
        if(key =="mbc") { return "violet"; }
        if(key =="cqrp") { return "theme"; }
        if(key =="pprp") { return "normal"; }
        if(key =="qprp") { return "metal"; }
        if(key =="pmdn") { return "save state"; }
        if(key =="hcfn") { return "restore state"; }
        if(key =="mpdn") { return "rotation locked"; }
        if(key =="gpdn") { return "rotation unlocked"; }
        if(key =="pbfp") { return "lock"; }
        if(key =="dngp") { return "exit"; }
        if(key =="mfgm") { return "delete"; }
        if(key =="rfhm") { return "users"; }
        if(key =="qqh") { return "new"; }
        if(key =="lbnm") { return "tabs"; }
        if(key =="rpmm") { return "modules"; }
        if(key =="llmp") { return "user"; }
        if(key =="bmr") { return "config."; }
        if(key =="hgr") { return "screen"; }
        if(key =="ggr") { return "color"; }
        if(key =="lgr") { return "button"; }
        if(key =="gbmp") { return "delete"; }
        if(key =="rgfn") { return "config."; }
        if(key =="lffm") { return "volume"; }
        if(key =="qgrp") { return "info"; }
        if(key =="rqnn") { return "max"; }
        if(key =="qbrp") { return "inside"; }
        if(key =="hdl") { return "add play"; }
        if(key =="drl") { return "add"; }
        if(key =="hrgn") { return "play"; }
        if(key =="cnh") { return "background opacity"; }
        if(key =="rfc") { return "color value"; }
        if(key =="pglm") { return "opacity"; }
        if(key =="bfgn") { return "opacity"; }
        if(key =="mqfm") { return "opacity"; }
        if(key =="nfh") { return "mark"; }
        if(key =="gph") { return "background"; }
        if(key =="bqlm") { return "color"; }
        if(key =="hplm") { return "folder color"; }
        if(key =="mplm") { return "file color"; }
        if(key =="hrd") { return "spacing"; }
        if(key =="hqnp") { return "copy"; }
        if(key =="rfmp") { return "cut"; }
        if(key =="mrg") { return "forward"; }
        if(key =="qrg") { return "forward"; }
        if(key =="rmhp") { return "forward"; }
        if(key =="llhp") { return "favorite"; }
        if(key =="dmbn") { return "sleep"; }
        if(key =="plbn") { return "sleep"; }
        if(key =="fbdp") { return "go to"; }
        if(key =="fmfp") { return "all opened"; }
        if(key =="gmfp") { return "all closed"; }
        if(key =="fhlm") { return "contour"; }
        if(key =="qlfp") { return "font"; }
        if(key =="blfp") { return "italic"; }
        if(key =="fgfp") { return "size"; }
        if(key =="dbdp") { return "go to"; }
        if(key =="cfcp") { return "history"; }
        if(key =="dlrp") { return "info"; }
        if(key =="cbqn") { return "line"; }
        if(key =="nqpn") { return "list"; }
        if(key =="gqpn") { return "marks"; }
        if(key =="nmpn") { return "resources"; }
        // Not all keys are four letters long; this group uses seven- and eight-letter keys.
        // Matching is on the whole string, so a key never matches another key that merely starts
        // the same way.
        if(key =="ggmnqrh") { return "show hide"; }
        if(key =="ggmnprqn") { return "show hide"; }
        if(key =="ggmnhbfn") { return "show hide"; }
        if(key =="ggmnfggm") { return "show hide"; }
        if(key =="pldm") { return "group"; }
        if(key =="mldm") { return "group"; }
        if(key =="lldm") { return "group"; }
        if(key =="gbpn") { return "leader"; }
        if(key =="qlln") { return "next"; }
        if(key =="fpln") { return "new folder"; }
        if(key =="qflnfll") { return "no volume"; }
        if(key =="qflncgl") { return "no volume"; }
        if(key =="qflnnhl") { return "no volume"; }
        if(key =="qflndhl") { return "no volume"; }
        if(key =="pdgp") { return "target"; }
        if(key =="dbln") { return "open"; }
        if(key =="nmgn") { return "padding"; }
        if(key =="ghgn") { return "paste"; }
        if(key =="chgn") { return "pause"; }
        if(key =="dcgn") { return "play"; }
        if(key =="cmhn") { return "previous"; }
        if(key =="nrhn") { return "reload"; }
        if(key =="lffp") { return "forward"; }
        if(key =="hnfngng") { return "repeat"; }
        if(key =="hnfnqrln") { return "repeat"; }
        if(key =="glfn") { return "orig. proport."; }
        if(key =="hlfn") { return "orig. size"; }
        if(key =="mrfn") { return "return"; }
        if(key =="hrfn") { return "rewind"; }
        if(key =="dqdn") { return "rotate"; }
        if(key =="rqdn") { return "rotate back"; }
        if(key =="lqfp") { return "flip"; }
        if(key =="bldn") { return "change horiz."; }
        if(key =="qgdn") { return "card"; }
        if(key =="ngdn") { return "slide"; }
        if(key =="pgdn") { return "opacity"; }
        if(key =="mgdn") { return "zoom"; }
        if(key =="phdn") { return "change vertic."; }
        if(key =="nhdn") { return "card"; }
        if(key =="lhdn") { return "slide"; }
        if(key =="mhdn") { return "opacity"; }
        if(key =="ghdn") { return "zoom"; }
        if(key =="cfdn") { return "select"; }
        if(key =="pdrn") { return "mix"; }
        if(key =="rgpm") { return "stop"; }
        if(key =="lfgm") { return "delete"; }
        if(key =="hqhm") { return "unselect"; }
        if(key =="nffmfll") { return "volume"; }
        if(key =="nffmcgl") { return "volume"; }
        if(key =="nffmnhl") { return "volume"; }
        if(key =="nffmdhl") { return "volume"; }
        if(key =="fqfm") { return "video"; }
        if(key =="gflm") { return "text utf8"; }
        if(key =="hrcp") { return "doc html"; }
        if(key =="dfgn") { return "photo"; }
        if(key =="bfmn") { return "music"; }
        if(key =="lmgp") { return "explorer"; }
        if(key =="bdfm") { return "web browser"; }
        if(key =="fbgm") { return "uniform"; }
        if(key =="rbgm") { return "uniform fill"; }
        // These three return capitalised names, while most other entries are lowercase.
        if(key =="pbdp") { return "Google"; }
        if(key =="rcdm") { return "Wiki"; }
        if(key =="rqcm") { return "YouTube"; }
        if(key =="rrdp") { return "back"; }
        if(key =="brdp") { return "forward"; }
        if(key =="lchn") { return "refresh"; }
        if(key =="qhpm") { return "stop loading"; }
        if(key =="rbdp") { return "goto addr."; }
        if(key =="mmlm") { return "align"; }
        if(key =="dnlm") { return "align"; }
        if(key =="gcg") { return "audio"; }
        if(key =="fnnm") { return "subtitles"; }
        if(key =="blnm") { return "lang"; }
        if(key =="llnm") { return "current"; }
        if(key =="cnnm") { return "all"; }
        if(key =="hlnm") { return "current"; }
        if(key =="pmnm") { return "all"; }
        if(key =="bnnm") { return "synchronize"; }
        if(key =="cgnm") { return "move"; }
        if(key =="lhnm") { return "align"; }
        if(key =="ppnm") { return "parts"; }
        if(key =="clfp") { return "font"; }
        if(key =="nhfp") { return "size"; }
        if(key =="bplm") { return "color"; }
        if(key =="lnh") { return "background"; }
        if(key =="dhnm") { return "offset"; }
        if(key =="dcg") { return "lang"; }
        // This is the fallback for any key not listed above, including null and the empty string.
        // Callers receive "" rather than an exception, so an unknown key shows up as blank text.
        return "";
    }

    /// <summary>
    /// Uses its own key set: none of these three keys appears in Normalize, which returns "" for
    /// them. Each result carries its own single quotes, so a caller inserting it into a sentence
    /// gets the quotes with it.
    /// </summary>
    public string Escape(string key) {
        if(key =="qqmm") { return "'tap'"; }
        if(key =="dglp") { return "'double tap'"; }
        if(key =="mmhn") { return "'press and hold'"; }
        // Unknown, null or empty keys give "", as in Normalize.
        return "";
    }

    /// <summary>
    /// A third independent key set, matched the same exact way. The first three results are quoted
    /// phrases in the same style as Escape's results, while the fourth is unquoted sentences.
    /// </summary>
    public string Unescape(string key) {
        if(key =="grgm") { return "'two empty concentric circles'"; }
        if(key =="prln") { return "'one filled circle'"; }
        if(key =="nrln") { return "'one large empty circle containing one smaller filled circle'"; }
        // This is the only entry that returns complete sentences ending in a period. Any layout
        // showing it should expect text much longer than any label from Normalize.
        if(key =="pqmm") { return "Touch with finger and slide until the desired size of the module is obtained. Raise the finger and the module will be set up and ready for use."; }
        // This is the fallback for any other key, so a key from Normalize or Escape also yields ""
        // here.
        return "";
    }
}

}
