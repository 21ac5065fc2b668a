/*
 * Turns short lookup keys into Romanian display text through three separate key tables. Each table
 * answers by an exact string match on the key. The constructor passes a fixed command value and
 * the supplied storage client to the base class. The lookups read no field directly, and the only
 * inherited member they call is GetLanguageName. Every table answers an unknown key with an empty
 * string instead of throwing.
 */
using System;

namespace DalraVel
{
    /// <summary>
    /// Implements the ITextTransformer contract and takes its loader behaviour from
    /// ResourceLoaderBase. It declares no fields of its own, so a given key always gets the same
    /// answer apart from whatever GetLanguageName returns.
    /// </summary>
    public class LocalizedTextProvider4 : ResourceLoaderBase, ITextTransformer
    {
        /// <summary>
        /// The storage client goes straight to the base constructor together with Command.Option12.
        /// Nothing here checks it for null, so any such check is left to the base class.
        /// </summary>
        public LocalizedTextProvider4(IStorageClient storageClient) : base(Command.Option12, storageClient) { }
        /// <summary>
        /// Despite its name, Normalize does no cleanup of the key: it only looks up a label. Many
        /// keys share one label, for example "hbln", "bccp", "lcfm", "pglm", "bfgn", "mqfm", "pgdn"
        /// and "mhdn" all give "opacitate". Changing the wording in one place therefore leaves the
        /// other keys untouched.
        /// </summary>
        public string Normalize(string key)
        {
            // A C# string switch compares ordinally and case-sensitively, so "DBRN" or " dbrn"
            // fall through to the default. A null key also lands in the default branch rather than
            // throwing.
            switch (key)
            {
                case "dbrn": return "meniu simplu";
                case "gdgm": return "manual";
                case "pcgm": return "pe tot ecranul";
                case "ncgm": return "stânga";
                case "mcgm": return "sus";
                case "lcgm": return "stânga-sus";
                case "dcgm": return "primul";
                case "rcgm": return "ultimul";
                case "flqn": return "limbă";
                // Language entries build two lines: the Romanian name, then Environment.NewLine,
                // then GetLanguageName's result for the same key. For "dlqn" on Windows the
                // separator is "\r\n", while on Linux or macOS it is "\n". A caller that splits
                // the result must allow for both.
                case "dlqn": return "arabă" + Environment.NewLine + GetLanguageName(key);
                case "ngqn": return "bulgară" + Environment.NewLine + GetLanguageName(key);
                case "mgqn": return "chineză" + Environment.NewLine + GetLanguageName(key);
                case "lgqn": return "engleză" + Environment.NewLine + GetLanguageName(key);
                case "ggqn": return "franceză" + Environment.NewLine + GetLanguageName(key);
                case "hgqn": return "germană" + Environment.NewLine + GetLanguageName(key);
                case "fgqn": return "hindi" + Environment.NewLine + GetLanguageName(key);
                case "dgqn": return "hindi" + Environment.NewLine + GetLanguageName(key);
                case "cgqn": return "italiană" + Environment.NewLine + GetLanguageName(key);
                case "rgqn": return "japoneză" + Environment.NewLine + GetLanguageName(key);
                case "phqn": return "portugheză" + Environment.NewLine + GetLanguageName(key);
                // Unlike the other language keys, "mhqn" has no Romanian prefix and no line break,
                // so the result is exactly what GetLanguageName gives for that key.
                case "mhqn": return GetLanguageName(key);
                case "lhqn": return "rusă" + Environment.NewLine + GetLanguageName(key);
                case "hhqn": return "spaniolă" + Environment.NewLine + GetLanguageName(key);
                case "fhmp": return "perdea";
                case "nqmm": return "indiciu la atingere";
                case "nbh": return "bug tracker";
                case "qnmn": return "stare";
                case "gqnn": return "maxim";
                case "cpmn": return "ascunde";
                case "qcfn": return "restaurează";
                case "hmc": return "închide";
                case "ggd": return "nu";
                case "mdln": return "da";
                case "dgcp": return "ascunde colțuri";
                case "qdrn": return "afișează colțuri";
                case "fcpn": return "mută";
                case "qnf": return "configurare buton";
                case "dmf": return "umplere";
                case "frf": return "peniță";
                case "bcf": return "dimensiune";
                case "hbln": return "opacitate";
                case "bccp": return "opacitate";
                case "lcfm": return "opacitate";
                case "prc": return "animație coloare";
                case "fmlp": return "afișare permanentă";
                case "qgg": return "animație";
                case "qrc": return "temă";
                case "mrc": return "bisque";
                case "lrc": return "negru";
                case "grc": return "coral";
                case "frc": return "gri";
                case "drc": return "kaki";
                case "mbc": return "violet";
                case "cqrp": return "temă";
                case "pprp": return "normal";
                case "qprp": return "metal";
                case "pmdn": return "salvare stare";
                case "hcfn": return "restaurare stare";
                case "mpdn": return "rotație blocată";
                case "gpdn": return "rotație deblocată";
                case "pbfp": return "bloca";
                case "dngp": return "ieșire";
                case "mfgm": return "ștergere";
                case "rfhm": return "utilizatori";
                case "qqh": return "nou";
                case "lbnm": return "tabulatori";
                case "rpmm": return "module";
                case "llmp": return "utilizator";
                case "bmr": return "config.";
                case "hgr": return "ecran";
                case "ggr": return "culoare";
                case "lgr": return "buton";
                case "gbmp": return "ștergere";
                case "rgfn": return "config.";
                case "lffm": return "volum";
                case "qgrp": return "info";
                case "rqnn": return "maxim";
                case "qbrp": return "mod interior";
                case "hdl": return "adaugă pornire";
                case "drl": return "adaugă";
                case "hrgn": return "pornire";
                case "cnh": return "opacitatea fundalului";
                case "rfc": return "culoare";
                case "pglm": return "opacitate";
                case "bfgn": return "opacitate";
                case "mqfm": return "opacitate";
                case "nfh": return "marcare";
                case "gph": return "fundal";
                case "bqlm": return "culoare";
                case "hplm": return "culoarea dosarului";
                case "mplm": return "culoarea fișierului";
                case "hrd": return "distanțare";
                case "hqnp": return "copie";
                case "rfmp": return "tăiere";
                case "mrg": return "înainte";
                case "qrg": return "înainte";
                case "rmhp": return "înainte";
                case "llhp": return "favorit";
                case "dmbn": return "dezactivare";
                case "plbn": return "dezactivare";
                case "fbdp": return "deplasare la";
                case "fmfp": return "deschide tot";
                case "gmfp": return "închide tot";
                case "fhlm": return "peniță";
                case "qlfp": return "caracter";
                case "blfp": return "aplecat";
                case "fgfp": return "dimensiune";
                case "dbdp": return "deplasare la";
                case "cfcp": return "istorie";
                case "dlrp": return "info";
                case "cbqn": return "înălțime linie";
                case "nqpn": return "listă";
                case "gqpn": return "marcaje";
                case "nmpn": return "resurse";
                // The four keys beginning with "ggmn" share one label, as do the four beginning
                // with "qfln" and the four beginning with "nffm" further down. There is no prefix
                // matching, so a fifth variant needs its own case line.
                case "ggmnqrh": return "afișează ascunde";
                case "ggmnprqn": return "afișează ascunde";
                case "ggmnhbfn": return "afișează ascunde";
                case "ggmnfggm": return "afișează ascunde";
                case "pldm": return "grup";
                case "mldm": return "grup";
                case "lldm": return "grup";
                case "gbpn": return "şef";
                case "qlln": return "următorul";
                case "fpln": return "dosar nou";
                case "qflnfll": return "fără volum";
                case "qflncgl": return "fără volum";
                case "qflnnhl": return "fără volum";
                case "qflndhl": return "fără volum";
                case "pdgp": return "țintă";
                case "dbln": return "deschis";
                case "nmgn": return "distanțare";
                case "ghgn": return "paste";
                case "chgn": return "pauză";
                case "dcgn": return "pornire";
                case "cmhn": return "precedent";
                case "nrhn": return "reluare";
                case "lffp": return "înainte";
                case "hnfngng": return "repetă";
                case "hnfnqrln": return "repetă";
                case "glfn": return "proporții orig.";
                case "hlfn": return "dimensiune orig.";
                case "mrfn": return "întoarcere";
                case "hrfn": return "rebobinare";
                case "dqdn": return "rotație";
                case "rqdn": return "rotație înapoi";
                case "lqfp": return "întoarcere pe verticală";
                case "bldn": return "defilare oriz.";
                case "qgdn": return "carte";
                case "ngdn": return "cursor";
                case "pgdn": return "opacitate";
                case "mgdn": return "zoom";
                case "phdn": return "defilare vert.";
                case "nhdn": return "carte";
                case "lhdn": return "cursor";
                case "mhdn": return "opacitate";
                case "ghdn": return "zoom";
                case "cfdn": return "selecție";
                case "pdrn": return "amestecare";
                case "rgpm": return "stop";
                case "lfgm": return "șterge";
                case "hqhm": return "deselectare";
                case "nffmfll": return "volum";
                case "nffmcgl": return "volum";
                case "nffmnhl": return "volum";
                case "nffmdhl": return "volum";
                case "fqfm": return "video";
                case "gflm": return "text utf8";
                case "hrcp": return "doc html";
                case "dfgn": return "foto";
                case "bfmn": return "muzică";
                case "lmgp": return "explorator";
                case "bdfm": return "navigare internet";
                case "fbgm": return "uniform";
                case "rbgm": return "umplere uniformă";
                case "pbdp": return "Google";
                case "rcdm": return "Wiki";
                case "rqcm": return "YouTube";
                case "rrdp": return "înapoi";
                case "brdp": return "înainte";
                case "lchn": return "reîmprospătare";
                case "qhpm": return "oprește încărcarea";
                case "rbdp": return "navihghează la adresa";
                case "mmlm": return "aliniere";
                case "dnlm": return "aliniere";
                case "gcg": return "audio";
                case "fnnm": return "subtitluri";
                case "blnm": return "limbă";
                case "llnm": return "curent";
                case "cnnm": return "toate";
                case "hlnm": return "curent";
                case "pmnm": return "toate";
                case "bnnm": return "sincronizare";
                case "cgnm": return "deplasare";
                case "lhnm": return "aliniere";
                case "ppnm": return "părți";
                case "clfp": return "caracter";
                case "nhfp": return "dimensiune";
                case "bplm": return "culoare";
                case "lnh": return "fundal";
                case "dhnm": return "offset";
                case "dcg": return "limbă";
                // An empty string, not null, marks a missing key, so a caller that shows the
                // result directly displays blank text. A caller that wants a fallback must test
                // for the empty string itself.
                default: return "";
            }
        }
        /// <summary>
        /// Escape does no escaping: it returns gesture names for the three keys below. Any other
        /// key gets an empty string, including keys that Normalize or Unescape know.
        /// </summary>
        public string Escape(string key)
        {
            switch (key)
            {
                // The single quotes are part of the returned text, so a caller placing it inside a
                // sentence gets the quotation marks without adding its own.
                case "qqmm": return "'atingere'";
                case "dglp": return "'atingere dublă'";
                case "mmhn": return "'apăsare prelungită'";
                default: return "";
            }
        }
        /// <summary>
        /// Unescape likewise only looks up text: three keys give a quoted description of a shape,
        /// and "pqmm" gives a full instruction.
        /// </summary>
        public string Unescape(string key)
        {
            switch (key)
            {
                case "grgm": return "'două cercuri concentrice goale'";
                case "prln": return "'un cerc plin'";
                case "nrln": return "'un cerc mare gol conținând un cerc mic plin'";
                // Unlike the quoted descriptions above, this value has no surrounding quotes and
                // ends with a full stop, so it reads as complete instructions rather than a
                // fragment to embed.
                case "pqmm": return "atinge cu un deget și deplasează degetul până se obține dimensiunea dorită a modulului. La rificarea degetului modulul va fi configurat și gata de a fi folosit.";
                // Keys from the other two tables are unknown here and return an empty string, so
                // each key must be passed to the method whose table holds it.
                default: return "";
            }
        }
    }
}
