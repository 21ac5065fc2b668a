/*
 * Serves fixed French display text for short lookup keys. Each of the three public methods is an
 * independent string switch: it returns the text for an exact key match and an empty string for
 * anything else. They keep no state and can be called in any order. Some language entries also
 * call the inherited GetLanguageName with the same key and append its result.
 */
using System;


namespace DalraVel
{
	/// <summary>
	/// Implements ITextTransformer through three switch lookups. The only other dependency is the
	/// ResourceLoaderBase base class, whose GetLanguageName supplies part of some Normalize
	/// results.
	/// </summary>
	public class LocalizedStrings2 : ResourceLoaderBase, ITextTransformer
	{
		/// <summary>
		/// Stores nothing itself. It hands storageClient and the fixed Command.Option5 value to the
		/// base constructor, so every instance is set up with the same command.
		/// </summary>
		public LocalizedStrings2(IStorageClient storageClient) : base(Command.Option5, storageClient)
		{
		}
		/// <summary>
		/// Maps a key to its French label. A C# string switch compares with exact, case-sensitive
		/// ordinal equality, so "DBRN" or " dbrn" fall through to the default. A null key matches
		/// no case and also returns the empty string instead of throwing.
		/// </summary>
		public string Normalize(string key)
		{
			switch (key)
			{
				case "dbrn":
					return "menu simple";
				case "gdgm":
					return "manuel";
				case "pcgm":
					return "taille complet";
				case "ncgm":
					return "gauche";
				case "mcgm":
					return "haut";
				case "lcgm":
					return "haut gauche";
				case "dcgm":
					return "avant";
				case "rcgm":
					return "derrière";
				case "flqn":
					return "langue";
				case "dlqn":
					// Language entries join three parts: the French language name,
					// Environment.NewLine, and the base class's GetLanguageName result for the
					// same key. For example, "dlqn" gives "arabe", then the platform line break
					// ("\r\n" on Windows, "\n" elsewhere), then whatever GetLanguageName("dlqn")
					// returns. The result therefore spans two lines when displayed.
					return "arabe" + System.Environment.NewLine + GetLanguageName(key);
				case "ngqn":
					return "bulgare" + System.Environment.NewLine + GetLanguageName(key);
				case "mgqn":
					return "chinois" + System.Environment.NewLine + GetLanguageName(key);
				case "lgqn":
					return "anglais" + System.Environment.NewLine + GetLanguageName(key);
				case "ggqn":
					// Unlike the neighbouring language keys, "ggqn" returns only the inherited
					// GetLanguageName result, with no French prefix and no line break.
					return GetLanguageName(key);
				case "hgqn":
					return "allemand" + System.Environment.NewLine + GetLanguageName(key);
				case "fgqn":
					return "hindi" + System.Environment.NewLine + GetLanguageName(key);
				case "dgqn":
					return "hindi" + System.Environment.NewLine + GetLanguageName(key);
				case "cgqn":
					return "italian" + System.Environment.NewLine + GetLanguageName(key);
				case "rgqn":
					return "japonais" + System.Environment.NewLine + GetLanguageName(key);
				case "phqn":
					return "portugais" + System.Environment.NewLine + GetLanguageName(key);
				case "mhqn":
					return "roumain" + System.Environment.NewLine + GetLanguageName(key);
				case "lhqn":
					return "russe" + System.Environment.NewLine + GetLanguageName(key);
				case "hhqn":
					return "espagnol" + System.Environment.NewLine + GetLanguageName(key);
				case "fhmp":
					return "rideau";
				case "nqmm":
					return "indices";
				case "nbh":
					return "suivi problèmes";
				case "qnmn":
					return "statut";
				case "gqnn":
					return "max";
				case "cpmn":
					return "cacher";
				case "qcfn":
					return "rétablir";
				case "hmc":
					return "fermer";
				case "ggd":
					return "non";
				case "mdln":
					return "oui";
				case "dgcp":
					return "cacher coins";
				case "qdrn":
					return "voir coins";
				case "fcpn":
					return "déplacer";
				case "qnf":
					return "config. boutons";
				case "dmf":
					return "interieur";
				case "frf":
					return "contour";
				case "bcf":
					return "taille";
				// Stacked case labels share one return. All three keys yield "opacité", so editing
				// this text changes it for all three at once.
				case "hbln":
				case "bccp":
				case "lcfm":
					return "opacité";
				case "prc":
					return "animer couleur";
				case "fmlp":
					return "tjrs afficher";
				case "qgg":
					return "animer";
				case "qrc":
					return "thème";
				case "mrc":
					return "bisque";
				case "lrc":
					return "noir";
				case "grc":
					return "corail";
				case "frc":
					return "gris";
				case "drc":
					return "kaki";
				case "mbc":
					return "violet";
				// "cqrp" returns the same text as "qrc", but the two are separate cases. Changing
				// one label leaves the other untouched, so identical-looking entries must be
				// edited individually.
				case "cqrp":
					return "thème";
				case "pprp":
					return "normal";
				case "qprp":
					return "métal";
				case "pmdn":
					return "garder état";
				case "hcfn":
					return "rétablir état";
				case "mpdn":
					return "rotat. verr.";
				case "gpdn":
					return "rotat. déverr.";
				case "pbfp":
					return "bloquer";
				case "dngp":
					return "sortie";
				case "mfgm":
					return "effacer";
				case "rfhm":
					return "usagers";
				case "qqh":
					return "nouv.";
				case "lbnm":
					return "onglets";
				case "rpmm":
					return "modules";
				case "llmp":
					return "usager";
				case "bmr":
					return "config.";
				case "hgr":
					return "écran";
				case "ggr":
					return "couleur";
				case "lgr":
					return "bouton";
				case "gbmp":
					return "effacer";
				case "rgfn":
					return "config.";
				case "lffm":
					return "volume";
				case "qgrp":
					return "infos";
				case "rqnn":
					return "max";
				case "qbrp":
					return "dedans";
				case "hdl":
					return "ajouter jouer";
				case "drl":
					return "ajouter";
				case "hrgn":
					return "jouer";
				case "cnh":
					return "opacité fond";
				case "rfc":
					return "couleur valeur";
				case "pglm":
				case "bfgn":
				case "mqfm":
					return "opacité";
				case "nfh":
					return "signet";
				case "gph":
					return "fond";
				case "bqlm":
					return "couleur";
				case "hplm":
					return "couleur dossier";
				case "mplm":
					return "couleur fichier";
				case "hrd":
					return "espace";
				case "hqnp":
					return "copier";
				case "rfmp":
					return "couper";
				case "mrg":
				case "qrg":
				case "rmhp":
					return "avance";
				case "llhp":
					return "favori";
				case "dmbn":
				case "plbn":
					return "dormir";
				case "fbdp":
					return "aller";
				case "fmfp":
					return "doss. ouverts";
				case "gmfp":
					return "doss. fermés";
				case "fhlm":
					return "contour";
				case "qlfp":
					return "police";
				case "blfp":
					return "italique";
				case "fgfp":
					return "taille";
				case "dbdp":
					return "aller";
				case "cfcp":
					return "historique";
				case "dlrp":
					return "infos";
				case "cbqn":
					return "ligne";
				case "nqpn":
					return "liste";
				case "gqpn":
					return "signets";
				case "nmpn":
					return "ressources";
				// Longer keys are matched whole, not by prefix. "ggmnqrh" matches only that exact
				// string, and none of the four shared-prefix keys implies the others.
				case "ggmnqrh":
				case "ggmnprqn":
				case "ggmnhbfn":
				case "ggmnfggm":
					return "voir cacher";
				case "pldm":
				case "mldm":
				case "lldm":
					return "groupe";
				case "gbpn":
					return "chef";
				case "qlln":
					return "suivant";
				case "fpln":
					return "nouv. doss.";
				// These four keys share a prefix and a return value. Each is still a separate
				// exact match, and a key with the same prefix but a different ending gets the
				// empty default.
				case "qflnfll":
				case "qflncgl":
				case "qflnnhl":
				case "qflndhl":
					return "aucun volume";
				case "pdgp":
					return "cible";
				case "dbln":
					return "ouvrir";
				case "nmgn":
					return "espace";
				case "ghgn":
					return "coller";
				case "chgn":
					return "pause";
				case "dcgn":
					return "jouer";
				case "cmhn":
					return "précédent";
				case "nrhn":
					return "recharger";
				case "lffp":
					return "en avant";
				case "hnfngng":
				case "hnfnqrln":
					return "répéter";
				case "glfn":
					return "proport. orig.";
				case "hlfn":
					return "taille orig.";
				case "mrfn":
					return "retour";
				case "hrfn":
					return "rembobiner";
				case "dqdn":
					return "rotation";
				case "rqdn":
					return "rotation arrière";
				case "lqfp":
					return "tourner";
				case "bldn":
					return "changer horiz.";
				case "qgdn":
					return "carte";
				case "ngdn":
					return "diapo";
				case "pgdn":
					return "opacité";
				case "mgdn":
					return "zoom";
				case "phdn":
					return "changer vertic.";
				case "nhdn":
					return "carte";
				case "lhdn":
					return "diapo";
				case "mhdn":
					return "opacité";
				case "ghdn":
					return "zoom";
				case "cfdn":
					return "sélect.";
				case "pdrn":
					return "mélanger";
				case "rgpm":
					return "arrêt";
				case "lfgm":
					return "effacer";
				case "hqhm":
					return "désélect.";
				// Same pattern as the "aucun volume" group above, with different keys and the
				// label "volume". Here too, each key matches only in full.
				case "nffmfll":
				case "nffmcgl":
				case "nffmnhl":
				case "nffmdhl":
					return "volume";
				case "fqfm":
					return "vidéo";
				case "gflm":
					return "texte utf8";
				case "hrcp":
					return "doc html";
				case "dfgn":
					return "photo";
				case "bfmn":
					return "musique";
				case "lmgp":
					return "explorateur";
				case "bdfm":
					return "navigateur";
				case "fbgm":
					return "uniforme";
				case "rbgm":
					return "uniforme remplir";
				case "pbdp":
					// Service names are returned verbatim rather than translated. Callers get the
					// same text whatever the key's neighbours return.
					return "Google";
				case "rcdm":
					return "Wiki";
				case "rqcm":
					return "YouTube";
				case "rrdp":
					return "en arrière";
				case "brdp":
					return "en avant";
				case "lchn":
					return "rafraîchir";
				case "qhpm":
					return "arrêt chargement";
				case "rbdp":
					return "aller adr.";
				case "mmlm":
				case "dnlm":
					return "alignem.";
				case "gcg":
					return "audio";
				case "fnnm":
					return "sous-titres";
				case "blnm":
					return "langue";
				case "llnm":
					return "courant";
				case "cnnm":
					return "tous";
				case "hlnm":
					return "courant";
				case "pmnm":
					return "tous";
				case "bnnm":
					return "synchron.";
				case "cgnm":
					return "déplacer";
				case "lhnm":
					return "alignem.";
				case "ppnm":
					return "parties";
				case "clfp":
					return "police";
				case "nhfp":
					return "taille";
				case "bplm":
					return "couleur";
				case "lnh":
					return "fond";
				case "dhnm":
					return "décalage";
				case "dcg":
					return "langue";
				// Any key not listed returns an empty string rather than null or an exception.
				// Callers can test for empty text, but they cannot tell an unknown key from a key
				// whose label is empty.
				default:
					return "";
			}
		}
		/// <summary>
		/// Looks up three gesture phrases for the same kind of short key. The single quotes are
		/// part of the returned text, so callers that embed the phrase in a sentence get it already
		/// quoted. Every other key, including null, returns the empty string.
		/// </summary>
		public string Escape(string key)
		{
			switch (key)
			{
				case "qqmm":
					return "'tapez'";
				case "dglp":
					return "'double tapez'";
				case "mmhn":
					return "'appuyez et maintenez'";
				default:
					return "";
			}
		}
		/// <summary>
		/// Returns quoted shape descriptions or one full instruction sentence for four keys, and
		/// the empty string for all others. Like the other lookups, it matches exact keys only.
		/// </summary>
		public string Unescape(string key)
		{
			switch (key)
			{
				case "grgm":
					// The surrounding single quotes belong to the returned value, matching the
					// quoting style used by Escape.
					return "'deux cercles concentriques vides'";
				case "prln":
					return "'un cercle rempli'";
				case "nrln":
					return "'un grand cercle vide contenant un petit cercle plein'";
				case "pqmm":
					// Unlike the other entries in this method, this sentence is not wrapped in
					// quotes. Its apostrophes, as in "jusqu'à" and "l'emploi", are literal
					// characters inside the C# string and need no escaping.
					return "Appuyez avec un doigt et faites glisser jusqu'à l'obtention de la taille désirée du module. Levez le doigt et le module sera configuré et prêt à l'emploi.";
				default:
					// The fallback matches the other two methods, so all three lookups behave the
					// same on unknown or null keys.
					return "";
			}
		}
	}
}
