/*
 * Supplies Spanish display text for short lookup keys. Each of the three methods is a string
 * switch that maps an exact key to a fixed phrase. Any other key, including null, gets an empty
 * string. The first method covers general labels. For a run of language keys it joins a Spanish
 * language name with the text that the inherited GetLanguageName returns for the same key. The
 * other two return quoted gesture names, quoted shape descriptions and one instruction sentence,
 * and the class declares no fields of its own.
 */
using System;

namespace DalraVel
{
	/// <summary>
	/// Derives from ResourceLoaderBase. The unqualified GetLanguageName calls below resolve through
	/// that base chain, since no such method is declared in this class.
	/// </summary>
	public class LocalizedTextProvider5 : ResourceLoaderBase, ITextTransformer
	{
		/// <summary>
		/// Passes Command.Option14 and the given storage client to the base constructor and adds no
		/// setup of its own. What happens to either argument is decided in the base class.
		/// </summary>
		public LocalizedTextProvider5(IStorageClient storageClient) : base(Command.Option14, storageClient)
		{
		}
		
		/// <summary>
		/// Matches the key by exact, case-sensitive comparison. For example "hmc" yields "cerrar",
		/// while "HMC" or " hmc" falls to the default and yields an empty string. Several distinct
		/// keys return the same phrase; at least six return "opacidad", for instance. A returned
		/// phrase therefore cannot be traced back to a single key.
		/// </summary>
		public string Normalize(string fppm) {
			
			// Most cases return a constant literal. Only the language keys call GetLanguageName,
			// so only their results also depend on what the base class returns for that key.
			switch(fppm){
				case "dbrn": return "menú sencillo";
				case "gdgm": return "manual";
				case "pcgm": return "completo";
				case "ncgm": return "derecho";
				case "mcgm": return "arriba";
				case "lcgm": return "arriba derecha";
				case "dcgm": return "adelante";
				case "rcgm": return "atras";
				case "flqn": return "lenguage";
				// Each of these language keys returns two lines: the Spanish name, then
				// Environment.NewLine ("\r\n" on Windows, "\n" elsewhere), then the
				// GetLanguageName text for the same key. For "lgqn" that gives "inglés", a line
				// break, and whatever that call returns.
				case "dlqn": return "arabe" + Environment.NewLine + GetLanguageName(fppm);
				case "ngqn": return "bulgar" + Environment.NewLine + GetLanguageName(fppm);
				case "mgqn": return "chino" + Environment.NewLine + GetLanguageName(fppm);
				case "lgqn": return "inglés" + Environment.NewLine + GetLanguageName(fppm);
				case "ggqn": return "francés" + Environment.NewLine + GetLanguageName(fppm);
				case "hgqn": return "aleman" + Environment.NewLine + GetLanguageName(fppm);
				case "fgqn": return "hindi" + Environment.NewLine + GetLanguageName(fppm);
				case "dgqn": return "hindi" + Environment.NewLine + GetLanguageName(fppm);
				case "cgqn": return "italiano" + Environment.NewLine + GetLanguageName(fppm);
				case "rgqn": return "japonés" + Environment.NewLine + GetLanguageName(fppm);
				case "phqn": return "portugués" + Environment.NewLine + GetLanguageName(fppm);
				case "mhqn": return "rumano" + Environment.NewLine + GetLanguageName(fppm);
				case "lhqn": return "ruso" + Environment.NewLine + GetLanguageName(fppm);
				// This language key returns only the GetLanguageName text, with no Spanish name
				// and no line break before it.
				case "hhqn": return GetLanguageName(fppm);
				case "fhmp": return "cortina";
				case "nqmm": return "indices";
				case "nbh": return "seguimiento errores";
				case "qnmn": return "estado";
				case "gqnn": return "max";
				case "cpmn": return "esconder";
				case "qcfn": return "restablecer";
				case "hmc": return "cerrar";
				case "ggd": return "cancelar";
				case "mdln": return "si";
				case "dgcp": return "esconder esquinas";
				case "qdrn": return "ver esquinas";
				case "fcpn": return "mover";
				case "qnf": return "botón configuracion";
				case "dmf": return "interior";
				case "frf": return "contorno";
				case "bcf": return "tailla";
				case "hbln": return "opacidad";
				case "bccp": return "opacidad";
				case "lcfm": return "opacidad";
				case "prc": return "color animado";
				case "fmlp": return "siempre fichar";
				case "qgg": return "animar";
				case "qrc": return "tema";
				case "mrc": return "bizcocho";
				case "lrc": return "negro";
				case "grc": return "coral";
				case "frc": return "gris";
				case "drc": return "kaki";
				case "mbc": return "violeta";
				case "cqrp": return "tema";
				case "pprp": return "normal";
				case "qprp": return "metal";
				case "pmdn": return "guardar estado";
				case "hcfn": return "restablecer estado";
				case "mpdn": return "rotacion cerrada";
				case "gpdn": return "rotacion abierta";
				case "pbfp": return "bloquear";
				case "dngp": return "salida";
				case "mfgm": return "borrar";
				case "rfhm": return "usuario";
				case "qqh": return "nuevo";
				case "lbnm": return "pestañas";
				case "rpmm": return "módulos";
				case "llmp": return "usuario";
				case "bmr": return "config.";
				case "hgr": return "monitor";
				case "ggr": return "color";
				case "lgr": return "botón";
				case "gbmp": return "borrar";
				case "rgfn": return "config.";
				case "lffm": return "volumen";
				case "qgrp": return "info";
				case "rqnn": return "max";
				case "qbrp": return "adentro";
				case "hdl": return "sumar e jugar";
				case "drl": return "sumar";
				case "hrgn": return "jugar";
				case "cnh": return "fondo oscuro";
				case "rfc": return "color valor";
				case "pglm": return "opacidad";
				case "bfgn": return "opacidad";
				case "mqfm": return "opacidad";
				case "nfh": return "marcador";
				case "gph": return "fondo";
				case "bqlm": return "color";
				case "hplm": return "color registro";
				case "mplm": return "color fichero";
				case "hrd": return "espacio";
				case "hqnp": return "copiar";
				case "rfmp": return "cortar";
				case "mrg": return "avance";
				case "qrg": return "avance";
				case "rmhp": return "avance";
				case "llhp": return "favorito";
				case "dmbn": return "dormir";
				case "plbn": return "dormir";
				case "fbdp": return "ir";
				case "fmfp": return "fichero abierto";
				case "gmfp": return "fichiero cerrado";
				case "fhlm": return "contorno";
				case "qlfp": return "fuente";
				case "blfp": return "italico";
				case "fgfp": return "tailla";
				case "dbdp": return "ir";
				case "cfcp": return "historico";
				case "dlrp": return "info";
				case "cbqn": return "linea";
				case "nqpn": return "lista";
				case "gqpn": return "marcadores";
				case "nmpn": return "recursos";
				case "ggmnqrh": return "ver esconder";
				case "ggmnprqn": return "ver esconder";
				case "ggmnhbfn": return "ver esconder";
				case "ggmnfggm": return "ver esconder";
				case "pldm": return "grupo";
				case "mldm": return "grupo";
				case "lldm": return "grupo";
				case "gbpn": return "líder";
				case "qlln": return "siguiente";
				case "fpln": return "nuevo fichiero";
				case "qflnfll": return "sin volumen";
				case "qflncgl": return "sin volumen";
				case "qflnnhl": return "sin volumen";
				case "qflndhl": return "sin volumen";
				case "pdgp": return "cibla";
				case "dbln": return "abrir";
				case "nmgn": return "espacio";
				case "ghgn": return "pegar";
				case "chgn": return "pausa";
				case "dcgn": return "jugar";
				case "cmhn": return "anterior";
				case "nrhn": return "recargar";
				case "lffp": return "en adelante";
				case "hnfngng": return "repetar";
				case "hnfnqrln": return "repetar";
				case "glfn": return "proporcion original";
				case "hlfn": return "talla original";
				case "mrfn": return "regreso";
				case "hrfn": return "rebobinar";
				case "dqdn": return "rotación";
				case "rqdn": return "rotación hacia atras";
				case "lqfp": return "dar vuelta";
				case "bldn": return "cambio horizontal";
				case "qgdn": return "carta";
				case "ngdn": return "diaporama";
				case "pgdn": return "opacidad";
				case "mgdn": return "zoom";
				case "phdn": return "cambio vertical";
				case "nhdn": return "carta";
				case "lhdn": return "diaporama";
				case "mhdn": return "opacidad";
				case "ghdn": return "zoom";
				case "cfdn": return "seleccionar";
				case "pdrn": return "mesclar";
				case "rgpm": return "parar";
				case "lfgm": return "borrar";
				case "hqhm": return "deselecionar";
				case "nffmfll": return "volumen";
				case "nffmcgl": return "volumen";
				case "nffmnhl": return "volumen";
				case "nffmdhl": return "volumen";
				case "fqfm": return "video";
				case "gflm": return "texte utf8";
				case "hrcp": return "documento html";
				case "dfgn": return "foto";
				case "bfmn": return "musica";
				case "lmgp": return "explorador";
				case "bdfm": return "navigador";
				case "fbgm": return "uniforme";
				case "rbgm": return "uniforme lleno";
				case "pbdp": return "google";
				case "rcdm": return "wiki";
				case "rqcm": return "youtube";
				case "rrdp": return "par atras";
				case "brdp": return "por adelante";
				case "lchn": return "refrescar";
				case "qhpm": return "parar de bajar";
				case "rbdp": return "ir al url";
				case "mmlm": return "alignar";
				case "dnlm": return "alignar";
				case "gcg": return "audio";
				case "fnnm": return "subtitulo";
				case "blnm": return "lengua";
				case "llnm": return "corriente";
				case "cnnm": return "todos";
				case "hlnm": return "corriente";
				case "pmnm": return "todos";
				case "bnnm": return "sincronizar";
				case "cgnm": return "mover";
				case "lhnm": return "alignar";
				case "ppnm": return "partidos";
				case "clfp": return "fuente";
				case "nhfp": return "talla";
				case "bplm": return "color";
				case "lnh": return "fondo";
				case "dhnm": return "retraso";
				case "dcg": return "lengua";
				// Any unmatched key lands here, and so does null, because a string switch compares
				// null with no case label. Callers get an empty string rather than an exception,
				// so an empty result is the only sign that a key has no entry.
				default: return "";
			}
		}
		
		/// <summary>
		/// Returns a Spanish gesture name with its single quotes included in the returned text. For
		/// example "qqmm" gives 'toque' and "dglp" gives 'doble toque'.
		/// </summary>
		public string Escape(string mnhp) {
			
			// Only three keys are recognised here. Because each case returns at once, no case
			// falls through to the next.
			switch (mnhp){
				case "mmhn": return "'apachar y mantener'";
				case "dglp": return "'doble toque'";
				case "qqmm": return "'toque'";
			}
			// Reached for every key not listed above and for null. Either way the result is an
			// empty string rather than an exception.
			return "";
		}
		
		/// <summary>
		/// For three keys, returns a Spanish description of a shape wrapped in single quotes. For
		/// "pqmm" it returns an unquoted instruction made of two sentences.
		/// </summary>
		public string Unescape(string hblk) {
			
			switch( hblk){
				case "grgm": return "'dos círculos concéntricos vacías'";
				case "prln": return "'circulo lleno'";
				case "nrln": return "'un gran círculo vacío y un pequeño círculo en ella completa'";
				// Unlike the other entries in this method and in the gesture lookup, this text
				// carries no surrounding quotes and ends with its own full stop.
				case "pqmm": return "Tocar con un dedo y arrastrar hasta obtener el tamaño deseado del módulo. Levantar el dedo y el módulo será configurado y estará listo para su uso.";
			}
			
			// Unmatched keys and null end here with an empty string, the same result the other two
			// lookups give when they find no entry.
			return "";
		}
		
	}
}
