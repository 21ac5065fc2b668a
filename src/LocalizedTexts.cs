/*
 * Looks up short string keys and returns fixed German display text from three switch-based
 * methods. Each method returns an empty string for any key it does not list. Normalize holds the
 * bulk of the labels. For the language-selection keys it builds a two-line result from a German
 * language name and the inherited GetLanguageName. Escape returns quoted gesture phrases, and
 * Unescape returns quoted shape descriptions plus one longer instruction. The constructor only
 * forwards a fixed command value and the storage client to the base class, and the lookup methods
 * can be called in any order.
 */
using System;

namespace DalraVel
{
    /// <summary>
    /// The class declares no fields of its own, so each method is a pure lookup. A given key maps
    /// to the same constant text on every call, except where a result includes GetLanguageName.
    /// </summary>
    public class LocalizedTexts : ResourceLoaderBase, ITextTransformer
    {
        /// <summary>
        /// The storage client and Command.Option6 go straight to the base constructor. None of the
        /// lookup methods in this class touches the storage client directly.
        /// </summary>
        public LocalizedTexts(IStorageClient storage)
            : base(Command.Option6, storage)
        {
        }

        /// <summary>
        /// Matches the key against the case labels using the exact, case-sensitive comparison of a
        /// C# string switch. A null key matches no case and reaches the default branch, so it
        /// yields an empty string instead of throwing. Because unknown keys also yield an empty
        /// string, callers cannot tell a missing entry from a label that is intentionally blank.
        /// </summary>
        public string Normalize(string key)
        {
            // Many distinct keys return identical text, for example "Deckkraft", "vorwärts" and
            // "Lautstärke". Each case is independent, so changing the wording for one key leaves
            // the others untouched, and a wording change has to be repeated for every key that
            // should share it.
            switch (key)
            {
                case "dbrn":
                    return "einfache Menü";
                case "gdgm":
                    return "Anleitung";
                case "pcgm":
                    return "Vollbild";
                case "ncgm":
                    return "links";
                case "mcgm":
                    return "oben";
                case "lcgm":
                    return "links oben";
                case "dcgm":
                    return "im Vordergrund";
                case "rcgm":
                    return "im Hintergrund";
                case "flqn":
                    return "Sprache";
                // The language entries join three parts: a German language name,
                // Environment.NewLine, and GetLanguageName called with the same key.
                // Environment.NewLine is "\r\n" on Windows and "\n" elsewhere, so the line break
                // differs by platform. For "lgqn", the result is "englisch", a line break, then
                // whatever GetLanguageName returns for "lgqn". Any control showing these strings
                // must leave room for two lines.
                case "dlqn":
                    return "arabisch" + Environment.NewLine + GetLanguageName(key);
                case "ngqn":
                    return "bulgarisch" + Environment.NewLine + GetLanguageName(key);
                case "mgqn":
                    return "chinesisch" + Environment.NewLine + GetLanguageName(key);
                case "lgqn":
                    return "englisch" + Environment.NewLine + GetLanguageName(key);
                case "ggqn":
                    return "französisch" + Environment.NewLine + GetLanguageName(key);
                // This entry is the only language key without a German prefix or a line break. It
                // returns GetLanguageName's value unchanged, so it stays a single line unless that
                // value contains breaks itself.
                case "hgqn":
                    return GetLanguageName(key);
                // Both this case and the next one start with "hindi". They pass different keys to
                // GetLanguageName, though, so the second line of the two results can differ.
                case "fgqn":
                    return "hindi" + Environment.NewLine + GetLanguageName(key);
                case "dgqn":
                    return "hindi" + Environment.NewLine + GetLanguageName(key);
                case "cgqn":
                    return "italienisch" + Environment.NewLine + GetLanguageName(key);
                case "rgqn":
                    return "japanisch" + Environment.NewLine + GetLanguageName(key);
                case "phqn":
                    return "portugesisch" + Environment.NewLine + GetLanguageName(key);
                case "mhqn":
                    return "romanisch" + Environment.NewLine + GetLanguageName(key);
                case "lhqn":
                    return "russisch" + Environment.NewLine + GetLanguageName(key);
                case "hhqn":
                    return "spanisch" + Environment.NewLine + GetLanguageName(key);
                // From here on, every case returns a fixed literal with no calls. Adding or
                // changing an entry only requires that the key be unique within this switch,
                // because C# rejects duplicate case labels at compile time.
                case "fhmp":
                    return "Vorhang";
                case "nqmm":
                    return "Hinweis";
                case "nbh":
                    return "Bugtracker";
                case "qnmn":
                    return "Status";
                case "gqnn":
                    return "maximal";
                case "cpmn":
                    return "ausblenden";
                case "qcfn":
                    return "wiederherstellen";
                case "hmc":
                    return "schließen";
                case "ggd":
                    return "nein";
                case "mdln":
                    return "ja";
                case "dgcp":
                    return "ecken ausblenden";
                case "qdrn":
                    return "ecken einblenden";
                case "fcpn":
                    return "ziehen";
                // Some entries are compound phrases, such as "Button konfigurieren" or "Display
                // immer an". The caller receives them as one string with no separator to split on.
                case "qnf":
                    return "Button konfigurieren";
                case "dmf":
                    return "ausfüllen";
                case "frf":
                    return "Umriss";
                case "bcf":
                    return "Größe";
                case "hbln":
                    return "Deckkraft";
                case "bccp":
                    return "Deckkraft";
                case "lcfm":
                    return "Deckkraft";
                case "prc":
                    return "animierte";
                case "fmlp":
                    return "Display immer an";
                case "qgg":
                    return "animieren";
                case "qrc":
                    return "Skin";
                // These keys return colour names in German, except that "bisque" and "kaki" keep
                // their loanword spellings. Whatever consumes them gets display text, not a colour
                // value that could be parsed.
                case "mrc":
                    return "bisque";
                case "lrc":
                    return "schwarz";
                case "grc":
                    return "korallenrot";
                case "frc":
                    return "grau";
                case "drc":
                    return "kaki";
                case "mbc":
                    return "violett";
                case "cqrp":
                    return "Skin";
                case "pprp":
                    return "normal";
                case "qprp":
                    return "metal";
                // The paired keys here return "Zustand sichern" and "Zustand wiederherstellen",
                // and a little further down "Rotation gesperrt" and "Rotation entsperrt". Each
                // pair's wording is kept parallel so the two states read as opposites.
                case "pmdn":
                    return "Zustand sichern";
                case "hcfn":
                    return "Zustand wiederherstellen";
                case "mpdn":
                    return "Rotation gesperrt";
                case "gpdn":
                    return "Rotation entsperrt";
                case "pbfp":
                    return "sperren";
                case "dngp":
                    return "Beenden";
                case "mfgm":
                    return "löschen";
                case "rfhm":
                    return "Benutzer";
                case "qqh":
                    return "neue";
                case "lbnm":
                    return "Tabs";
                case "rpmm":
                    return "Module";
                case "llmp":
                    return "Benutzer";
                case "bmr":
                    return "Geräte";
                case "hgr":
                    return "Bildschirm";
                case "ggr":
                    return "Farbe";
                case "lgr":
                    return "Knopf";
                case "gbmp":
                    return "löschen";
                case "rgfn":
                    return "Geräte";
                case "lffm":
                    return "Lautstärke";
                case "qgrp":
                    return "Info";
                case "rqnn":
                    return "maximal";
                case "qbrp":
                    return "innen";
                case "hdl":
                    return "hinzufügen spielen";
                case "drl":
                    return "hinzufügen";
                case "hrgn":
                    return "spielen";
                case "cnh":
                    return "Hintergrunddeckkraft";
                case "rfc":
                    return "Farb Wert";
                case "pglm":
                    return "Deckkraft";
                case "bfgn":
                    return "Deckkraft";
                case "mqfm":
                    return "Deckkraft";
                case "nfh":
                    return "Markierung";
                case "gph":
                    return "Hintergrund";
                case "bqlm":
                    return "Farb";
                case "hplm":
                    return "Verzeichnisfarbe";
                case "mplm":
                    return "Dateifarbe";
                case "hrd":
                    return "Zwischenraum";
                case "hqnp":
                    return "kopieren";
                case "rfmp":
                    return "ausschneiden";
                case "mrg":
                    return "vorwärts";
                case "qrg":
                    return "vorwärts";
                case "rmhp":
                    return "vorwärts";
                case "llhp":
                    return "Favorit";
                case "dmbn":
                    return "schlafen";
                case "plbn":
                    return "schlafen";
                case "fbdp":
                    return "Gehe zu";
                case "fmfp":
                    return "alle offen";
                case "gmfp":
                    return "alle geschlossen";
                case "fhlm":
                    return "Umriss";
                case "qlfp":
                    return "Schrift";
                case "blfp":
                    return "kursiv";
                case "fgfp":
                    return "Größe";
                case "dbdp":
                    return "Gehe zu";
                case "cfcp":
                    return "Historie";
                case "dlrp":
                    return "Info";
                case "cbqn":
                    return "Zeile";
                case "nqpn":
                    return "Liste";
                case "gqpn":
                    return "Markierungen";
                case "nmpn":
                    return "Ressourcen";
                // These four longer keys all return "einblenden ausblenden". The text names both
                // actions at once, so it does not depend on the current visibility state.
                case "ggmnqrh":
                    return "einblenden ausblenden";
                case "ggmnprqn":
                    return "einblenden ausblenden";
                case "ggmnhbfn":
                    return "einblenden ausblenden";
                case "ggmnfggm":
                    return "einblenden ausblenden";
                case "pldm":
                    return "Gruppe";
                case "mldm":
                    return "Gruppe";
                case "lldm":
                    return "Gruppe";
                case "gbpn":
                    return "Chef";
                case "qlln":
                    return "nächste";
                case "fpln":
                    return "neues Verzeichnis";
                // The four "keine Lautstärke" keys further on have counterparts that return plain
                // "Lautstärke". Those counterpart keys also come in a group of four and end with
                // the same four suffixes as these.
                case "qflnfll":
                    return "keine Lautstärke";
                case "qflncgl":
                    return "keine Lautstärke";
                case "qflnnhl":
                    return "keine Lautstärke";
                case "qflndhl":
                    return "keine Lautstärke";
                case "pdgp":
                    return "Ziel";
                case "dbln":
                    return "öffnen";
                case "nmgn":
                    return "Padding";
                case "ghgn":
                    return "einfügen";
                case "chgn":
                    return "Pause";
                case "dcgn":
                    return "spielen";
                case "cmhn":
                    return "zuvor";
                case "nrhn":
                    return "nachladen";
                case "lffp":
                    return "vorwärts";
                case "hnfngng":
                    return "wiederholen";
                case "hnfnqrln":
                    return "wiederholen";
                case "glfn":
                    return "ursprüngliche Proportion";
                case "hlfn":
                    return "ursprüngliche Größe";
                case "mrfn":
                    return "zurück";
                case "hrfn":
                    return "zurück";
                // The rotate and flip labels are spelled out in full, for example "im
                // Uhrzeigersinn drehen" against "gegen den Uhrzeigersinn drehen".
                // Width-constrained buttons must allow for the longer phrases.
                case "dqdn":
                    return "im Uhrzeigersinn drehen";
                case "rqdn":
                    return "gegen den Uhrzeigersinn drehen";
                case "lqfp":
                    return "vertikal drehen";
                case "bldn":
                    return "waagerecht wechseln";
                case "qgdn":
                    return "Karte";
                case "ngdn":
                    return "Rutschen";
                case "pgdn":
                    return "Deckkraft";
                case "mgdn":
                    return "Zoom";
                case "phdn":
                    return "senkrecht wechseln";
                case "nhdn":
                    return "Karte";
                case "lhdn":
                    return "Rutschen";
                case "mhdn":
                    return "Deckkraft";
                case "ghdn":
                    return "Zoom";
                case "cfdn":
                    return "selektieren";
                case "pdrn":
                    return "mischen";
                case "rgpm":
                    return "Stop";
                case "lfgm":
                    return "löschen";
                case "hqhm":
                    return "abwählen";
                case "nffmfll":
                    return "Lautstärke";
                case "nffmcgl":
                    return "Lautstärke";
                case "nffmnhl":
                    return "Lautstärke";
                case "nffmdhl":
                    return "Lautstärke";
                case "fqfm":
                    return "Video";
                // The file-type labels mix German words ("Foto", "Musik") with terms left as they
                // are ("Video", "UTF-8 Text", "HTML Datei").
                case "gflm":
                    return "UTF-8 Text";
                case "hrcp":
                    return "HTML Datei";
                case "dfgn":
                    return "Foto";
                case "bfmn":
                    return "Musik";
                case "lmgp":
                    return "Explorer";
                case "bdfm":
                    return "Webbrowser";
                case "fbgm":
                    return "Uniform";
                case "rbgm":
                    return "uniform füllen";
                // Service and product names such as Google, Wiki and YouTube are returned verbatim
                // rather than translated.
                case "pbdp":
                    return "Google";
                case "rcdm":
                    return "Wiki";
                case "rqcm":
                    return "YouTube";
                case "rrdp":
                    return "zurück";
                case "brdp":
                    return "vorwärts";
                case "lchn":
                    return "aktualisieren";
                case "qhpm":
                    return "stoppe Laden";
                case "rbdp":
                    return "Gehe zu Adresse";
                case "mmlm":
                    return "ausrichten";
                case "dnlm":
                    return "ausrichten";
                case "gcg":
                    return "Audio";
                case "fnnm":
                    return "Untertitel";
                case "blnm":
                    return "Sprache";
                case "llnm":
                    return "aktuell";
                case "cnnm":
                    return "alle";
                case "hlnm":
                    return "aktuell";
                case "pmnm":
                    return "alle";
                case "bnnm":
                    return "synchronisieren";
                case "cgnm":
                    return "bewegen";
                case "lhnm":
                    return "ausrichten";
                case "ppnm":
                    return "Teile";
                case "clfp":
                    return "Schrift";
                case "nhfp":
                    return "Größe";
                case "bplm":
                    return "Farbe";
                case "lnh":
                    return "Hintergrund";
                case "dhnm":
                    return "Ausgleich";
                case "dcg":
                    return "Sprache";
                // The fallthrough for unknown or null keys is an empty string, not an exception or
                // null. Code that concatenates results can therefore use the result without a null
                // check.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Does no character escaping. It is a three-entry lookup whose values are gesture phrases
        /// wrapped in single quotes. The quotes are part of the returned text, so a caller that
        /// inserts the result into a sentence shows them as they are. Unknown or null keys give an
        /// empty string.
        /// </summary>
        public string Escape(string key)
        {
            switch (key)
            {
                // For "qqmm", the result is the seven characters 'Tap', quotes included, not just
                // Tap.
                case "qqmm":
                    return "'Tap'";
                case "dglp":
                    return "'Doppel-Tap'";
                case "mmhn":
                    return "'drücken und halten'";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Also a plain key lookup, despite the name, and it does not reverse anything that Escape
        /// produces. Three keys return single-quoted shape descriptions and one returns an unquoted
        /// instruction paragraph. Any other key, including null, yields an empty string.
        /// </summary>
        public string Unescape(string key)
        {
            switch (key)
            {
                // The three quoted descriptions grow in length, the last being "ein großer leerer
                // Kreis und ein kleiner gefüllter Kreis". Where these values are shown, the text
                // must be able to wrap.
                case "grgm":
                    return "'zwei leere konzentrische Kreise'";
                case "prln":
                    return "'ein gefüllter Kreis'";
                case "nrln":
                    return "'ein großer leerer Kreis und ein kleiner gefüllter Kreis'";
                // This value is two full sentences with no surrounding quotes. It is by far the
                // longest string in the class, so any label or tooltip showing it needs multi-line
                // layout.
                case "pqmm":
                    return "Tippen Sie mit dem Finger und schieben Sie, bis die gewünschte Größe des Moduls erreicht ist. Den Finger heben und das Modul wird bereit für den Einsatz.";
                // As in the other two methods, an unrecognised key returns an empty string rather
                // than signalling an error.
                default:
                    return "";
            }
        }
    }
}
