/*
 * Maps short lookup keys to fixed Italian display texts through three separate key-to-text tables,
 * exposed as Normalize, Escape and Unescape. Each method compares the key against string literals
 * one by one and returns the text of the first match, or an empty string when nothing matches.
 * Most Normalize language entries also call GetLanguageName with the same key and place its result
 * on a second line. The constructor only hands Command.Option9 and the storage client to
 * ResourceLoaderBase, and no lookup here reads any of that state.
 */
using System;

namespace DalraVel
{
	/// <summary>
	/// ITextTransformer is met by the three lookup methods below. None of them keeps state between
	/// calls, so the order in which callers use them does not matter.
	/// </summary>
	public class ItalianStrings : ResourceLoaderBase, ITextTransformer
	{
		/// <summary>
		/// The body is empty because all setup happens in the base constructor, which gets
		/// Command.Option9 and the given storage client.
		/// </summary>
		public ItalianStrings(IStorageClient storageClient) : base(Command.Option9, storageClient)
		{
			
		}
		
		/// <summary>
		/// Runs a linear chain of ordinal, case-sensitive comparisons, so "DBRN" or " dbrn" fall
		/// through to the empty result. A null key matches none of the literals, because comparing
		/// null with a string by == is false, and so also yields "". The cost grows with the number
		/// of entries, since an unknown key is tested against all of them before the fallback.
		/// </summary>
		public string Normalize(string key)
		{
		    if (key == "dbrn") return "menu semplice";
			if (key == "gdgm") return "didattico";
			if (key == "pcgm") return "full size";
			if (key == "ncgm") return "sinistra";
			if (key == "mcgm") return "alto";
			if (key == "lcgm") return "alto sinistra";
			if (key == "dcgm") return "in cima";
			if (key == "rcgm") return "sul retro";
			if (key == "flqn") return "lingua";
			// Language entries build two lines, for example "araba", then Environment.NewLine
			// ("\r\n" on Windows, "\n" elsewhere), then whatever GetLanguageName returns for the
			// same key. Callers that show this text must allow for the line break.
			if (key == "dlqn") return "araba" + Environment.NewLine + GetLanguageName(key);
			if (key == "ngqn") return "bulgaro" + Environment.NewLine + GetLanguageName(key);
			if (key == "mgqn") return "cinese" + Environment.NewLine + GetLanguageName(key);
			if (key == "lgqn") return "inglese" + Environment.NewLine + GetLanguageName(key);
			if (key == "ggqn") return "francese" + Environment.NewLine + GetLanguageName(key);
			if (key == "hgqn") return "tedesca" + Environment.NewLine + GetLanguageName(key);
			if (key == "fgqn") return "hindi" + Environment.NewLine + GetLanguageName(key);
			if (key == "dgqn") return "hindi" + Environment.NewLine + GetLanguageName(key);
			// Unlike its neighbours, this entry has no Italian prefix, so the whole result is the
			// GetLanguageName output for the key with no added line break.
			if (key == "cgqn") return GetLanguageName(key);
			if (key == "rgqn") return "giapponese" + Environment.NewLine + GetLanguageName(key);
			if (key == "phqn") return "portoghese" + Environment.NewLine + GetLanguageName(key);
			if (key == "mhqn") return "rumena" + Environment.NewLine + GetLanguageName(key);
			if (key == "lhqn") return "russa" + Environment.NewLine + GetLanguageName(key);
			if (key == "hhqn") return "spagnola" + Environment.NewLine + GetLanguageName(key);
			if (key == "fhmp") return "tenda";
			if (key == "nqmm") return "suggerimenti";
			if (key == "nbh") return "bug tracker";
			if (key == "qnmn") return "stato";
			if (key == "gqnn") return "max";
			if (key == "cpmn") return "celare";
			if (key == "qcfn") return "ristabilire";
			if (key == "hmc") return "finire";
			if (key == "ggd") return "no";
			if (key == "mdln") return "sì";
			if (key == "dgcp") return "nasconda angoli";
			if (key == "qdrn") return "mostrare angoli";
			if (key == "fcpn") return "spostare";
			if (key == "qnf") return "configurare";
			if (key == "dmf") return "riempire";
			if (key == "frf") return "contorno";
			if (key == "bcf") return "dimensione";
			// Several distinct keys share one text here and further down ("opacità", "avanti",
			// "cancellare", "mostrare celare" and others). Changing the wording of one key
			// therefore does not change the others, and each entry has to be edited on its own.
			if (key == "hbln") return "opacità";
			if (key == "bccp") return "opacità";
			if (key == "lcfm") return "opacità";
			if (key == "prc") return "animare colore";
			if (key == "fmlp") return "visualizzare sempre";
			if (key == "qgg") return "animare";
			if (key == "qrc") return "tema";
			if (key == "mrc") return "bisque";
			if (key == "lrc") return "nero";
			if (key == "grc") return "corallo";
			if (key == "frc") return "grigio";
			if (key == "drc") return "kaki";
			if (key == "mbc") return "violetto";
			if (key == "cqrp") return "tema";
			if (key == "pprp") return "normale";
			if (key == "qprp") return "metallo";
			if (key == "pmdn") return "salvare stato";
			if (key == "hcfn") return "ripristinare stato";
			if (key == "mpdn") return "rotazione bloccato";
			if (key == "gpdn") return "rotazione sbloccato";
			if (key == "pbfp") return "bloccare";
			if (key == "dngp") return "uscita";
			if (key == "mfgm") return "cancellare";
			if (key == "rfhm") return "utenti";
			if (key == "qqh") return "nuovo";
			if (key == "lbnm") return "schede";
			if (key == "rpmm") return "moduli";
			if (key == "llmp") return "utente";
			if (key == "bmr") return "config.";
			if (key == "hgr") return "schermo";
			if (key == "ggr") return "colore";
			if (key == "lgr") return "pulsante";
			if (key == "gbmp") return "cancellare";
			if (key == "rgfn") return "config.";
			if (key == "lffm") return "suono";
			if (key == "qgrp") return "informazioni";
			if (key == "rqnn") return "max";
			if (key == "qbrp") return "dentro";
			if (key == "hdl") return "aggiunga e giochi";
			if (key == "drl") return "aggiungere";
			if (key == "hrgn") return "agire";
			if (key == "cnh") return "opacità sfondo";
			if (key == "rfc") return "colore e valore";
			if (key == "pglm") return "opacità";
			if (key == "bfgn") return "opacità";
			if (key == "mqfm") return "opacità";
			if (key == "nfh") return "segno";
			if (key == "gph") return "sfondo";
			if (key == "bqlm") return "colore";
			if (key == "hplm") return "colore cartella";
			if (key == "mplm") return "colore testo";
			if (key == "hrd") return "spaziatura";
			if (key == "hqnp") return "copiare";
			if (key == "rfmp") return "tagliare";
			if (key == "mrg") return "avanti";
			if (key == "qrg") return "avanti";
			if (key == "rmhp") return "avanti";
			if (key == "llhp") return "favorito";
			if (key == "dmbn") return "sonno";
			if (key == "plbn") return "sonno";
			if (key == "fbdp") return "vai a";
			if (key == "fmfp") return "tutti aperti";
			if (key == "gmfp") return "tutti chiusi";
			if (key == "fhlm") return "contorno";
			if (key == "qlfp") return "tipo";
			if (key == "blfp") return "corsivo";
			if (key == "fgfp") return "dimensione";
			if (key == "dbdp") return "vai a";
			if (key == "cfcp") return "storia";
			if (key == "dlrp") return "informazioni";
			if (key == "cbqn") return "linea";
			if (key == "nqpn") return "lista";
			if (key == "gqpn") return "segnalibri";
			if (key == "nmpn") return "risorse";
			// Keys are not all four characters long, and longer keys such as these seven- and
			// eight-character ones are still matched exactly, never by prefix.
			if (key == "ggmnqrh") return "mostrare celare";
			if (key == "ggmnprqn") return "mostrare celare";
			if (key == "ggmnhbfn") return "mostrare celare";
			if (key == "ggmnfggm") return "mostrare celare";
			if (key == "pldm") return "gruppo";
			if (key == "mldm") return "gruppo";
			if (key == "lldm") return "gruppo";
			if (key == "gbpn") return "capo";
			if (key == "qlln") return "seguente";
			if (key == "fpln") return "nuova cartella";
			if (key == "qflnfll") return "no suono";
			if (key == "qflncgl") return "no suono";
			if (key == "qflnnhl") return "no suono";
			if (key == "qflndhl") return "no suono";
			if (key == "pdgp") return "mira";
			if (key == "dbln") return "aprire";
			if (key == "nmgn") return "imbottitura";
			if (key == "ghgn") return "incollare";
			if (key == "chgn") return "pausa";
			if (key == "dcgn") return "agire";
			if (key == "cmhn") return "precedente";
			if (key == "nrhn") return "ricaricare";
			if (key == "lffp") return "avanti";
			if (key == "hnfngng") return "ripetere";
			if (key == "hnfnqrln") return "ripetere";
			if (key == "glfn") return "proporzione originale";
			if (key == "hlfn") return "dimensione originale";
			if (key == "mrfn") return "tornare";
			if (key == "hrfn") return "ricaricare";
			if (key == "dqdn") return "ruotare";
			if (key == "rqdn") return "ruotare indietro";
			if (key == "lqfp") return "virare";
			if (key == "bldn") return "cambiare orizzont.";
			if (key == "qgdn") return "carta";
			if (key == "ngdn") return "scivolo";
			if (key == "pgdn") return "opacità";
			if (key == "mgdn") return "zumata";
			if (key == "phdn") return "cambiare vertic.";
			if (key == "nhdn") return "carta";
			if (key == "lhdn") return "scivolo";
			if (key == "mhdn") return "opacità";
			if (key == "ghdn") return "zumata";
			if (key == "cfdn") return "selezionare";
			if (key == "pdrn") return "mescolare";
			if (key == "rgpm") return "cessare";
			if (key == "lfgm") return "cancellare";
			if (key == "hqhm") return "deselezionare";
			if (key == "nffmfll") return "suono";
			if (key == "nffmcgl") return "suono";
			if (key == "nffmnhl") return "suono";
			if (key == "nffmdhl") return "suono";
			if (key == "fqfm") return "video";
			if (key == "gflm") return "testo utf8";
			if (key == "hrcp") return "html";
			if (key == "dfgn") return "foto";
			if (key == "bfmn") return "musica";
			if (key == "lmgp") return "esploratore";
			if (key == "bdfm") return "browser web";
			if (key == "fbgm") return "uniforme";
			if (key == "rbgm") return "pieno uniforme";
			// These entries return the same text in any language, so they pass through unchanged
			// even though they are in the Italian table.
			if (key == "pbdp") return "Google";
			if (key == "rcdm") return "Wiki";
			if (key == "rqcm") return "YouTube";
			if (key == "rrdp") return "indietro";
			if (key == "brdp") return "avanti";
			if (key == "lchn") return "rinfrescare";
			if (key == "qhpm") return "interrompere";
			if (key == "rbdp") return "vai a";
			if (key == "mmlm") return "allineare";
			if (key == "dnlm") return "allineare";
			if (key == "gcg") return "audio";
			if (key == "fnnm") return "sottotitoli";
			if (key == "blnm") return "lingua";
			if (key == "llnm") return "corrente";
			if (key == "cnnm") return "tutti";
			if (key == "hlnm") return "corrente";
			if (key == "pmnm") return "tutti";
			if (key == "bnnm") return "sincronizzare";
			if (key == "cgnm") return "spostamento";
			if (key == "lhnm") return "allineare";
			if (key == "ppnm") return "parti";
			if (key == "clfp") return "tipo";
			if (key == "nhfp") return "dimensione";
			if (key == "bplm") return "colore";
			if (key == "lnh") return "sfondo";
			if (key == "dhnm") return "offset";
			if (key == "dcg") return "lingua";
			// The empty string is the single signal for "not found" and cannot be told apart from
			// a real entry, so callers that need to detect a missing key have to test for "".
			return "";
		}
		
		/// <summary>
		/// Despite its name, this method performs no character escaping. It is a small second
		/// lookup table whose values are Italian gesture names wrapped in single quotes, and it
		/// uses the same exact, case-sensitive matching and empty fallback as Normalize.
		/// </summary>
		public string Escape(string key)
		{
		    // The single quotes are part of the returned text, so a caller that inserts this value
		    // into a sentence gets the quoting without adding it again.
		    if ((key == "qqmm")) return "'toccare'";
			if ((key == "dglp")) return "'doppio tocco'";
			if ((key == "mmhn")) return "'premere e tenere'";

			return "";
		}

		/// <summary>
		/// Also a pure lookup that does not reverse Escape: its keys differ from Escape's keys. It
		/// returns quoted shape descriptions plus one longer instruction sentence.
		/// </summary>
		public string Unescape(string key)
		{
		    if ((key == "grgm")) return "'due cerchi concentrici vuote'";
			if ((key == "prln")) return "'un cerchio pieno'";
			if ((key == "nrln")) return "'un grande cerchio vuoto contenente un piccolo cerchio pieno'";
			// This value is a full instruction sentence with no surrounding quotes, unlike the
			// other entries in this method, so callers should show it as a separate message rather
			// than embed it inside other text.
			if ((key == "pqmm")) return "Toccare con il dito e scivola fino ad ottenuta la dimensione desiderata del modulo. Sollevare il dito - il modulo verrà impostato e pronto per l'uso.";

			// As in the other two methods, an unknown or null key falls through to an empty string
			// instead of throwing an exception.
			return "";
		}
	}
}
