/*
 * Maps short lookup keys to fixed Portuguese display strings. LocalizedLabels passes a fixed
 * Command value and the supplied storage client to ResourceLoaderBase. It then answers lookups
 * through three independent methods: Normalize for most labels, Escape for three quoted gesture
 * phrases, and Unescape for quoted shape descriptions plus one instruction sentence. Each method
 * compares its argument with string literals in order and returns on the first match, so the
 * methods keep no state and can be called in any order after construction. A key that matches
 * nothing, including null, yields an empty string. The language entries in Normalize also call
 * GetLanguageName.
 */
namespace DalraVel {
using System;
    
    
    /// <summary>
    /// Serves the Normalize, Escape and Unescape lookups. No field is declared here, so every
    /// answer comes either from the literals below or from GetLanguageName.
    /// </summary>
    public class LocalizedLabels : ResourceLoaderBase, ITextTransformer {
        
        /// <summary>
        /// Hands Command.Option11 and the storage client straight to the base constructor and keeps
        /// no reference to them here. Whatever happens with a null storage argument is decided by
        /// the base constructor.
        /// </summary>
        public LocalizedLabels(IStorageClient storage) 
                : 
                base(Command.Option11, storage) {
        }
        
        /// <summary>
        /// Walks the checks below from the top and returns the label of the first key that equals
        /// the argument. As long as each key appears once, the order of the entries does not change
        /// any result; if a key were listed twice, only the earlier entry could ever be returned. A
        /// key that matches nothing is compared against every literal before the empty result is
        /// reached, so a miss is the slowest case.
        /// </summary>
        public string Normalize(string valueName) {
            // Each check uses string ==, which is an ordinal, case-sensitive comparison. So "DBRN"
            // or " dbrn" do not match this entry and fall through to the empty result. A null
            // argument matches no literal and also ends at the final return.
            if ((valueName == "dbrn")) {
                return "menu simples";
            }
            if ((valueName == "gdgm")) {
                return "manual";
            }
            if ((valueName == "pcgm")) {
                return "tam. completo";
            }
            if ((valueName == "ncgm")) {
                return "esquerda";
            }
            if ((valueName == "mcgm")) {
                return "início";
            }
            if ((valueName == "lcgm")) {
                return "sup. esquerdo";
            }
            if ((valueName == "dcgm")) {
                return "frente";
            }
            if ((valueName == "rcgm")) {
                return "atrás";
            }
            // "flqn", "blnm" and "dcg" all return the plain word "língua", with no line break and
            // no GetLanguageName call, unlike the language entries that follow.
            if ((valueName == "flqn")) {
                return "língua";
            }
            // Language entries build a two-line label. The first line is the Portuguese language
            // name, then comes Environment.NewLine ("\r\n" on Windows, "\n" elsewhere), then
            // whatever GetLanguageName returns for the same key. For "dlqn" the result is "árabe",
            // a line break, then GetLanguageName("dlqn"). Code that lays the label out must allow
            // for the embedded line break.
            if ((valueName == "dlqn")) {
                return ("árabe" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "ngqn")) {
                return ("búlgaro" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "mgqn")) {
                return ("chinês" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "lgqn")) {
                return ("inglês" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "ggqn")) {
                return ("francês" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "hgqn")) {
                return ("alemão" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "fgqn")) {
                return ("hindi" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            // Gets the same "hindi" first line as "fgqn". Any difference between the two results
            // comes only from the GetLanguageName call, which receives the key itself.
            if ((valueName == "dgqn")) {
                return ("hindi" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "cgqn")) {
                return ("italiano" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "rgqn")) {
                return ("japonês" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            // Unlike the other language keys, "phqn" has no Portuguese prefix and no line break.
            // The result is exactly what GetLanguageName returns for it.
            if ((valueName == "phqn")) {
                return this.GetLanguageName(valueName);
            }
            if ((valueName == "mhqn")) {
                return ("romeno" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "lhqn")) {
                return ("russo" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "hhqn")) {
                return ("espanhol" + (System.Environment.NewLine + this.GetLanguageName(valueName)));
            }
            if ((valueName == "fhmp")) {
                return "cortina";
            }
            if ((valueName == "nqmm")) {
                return "índices";
            }
            if ((valueName == "nbh")) {
                return "bug tracker";
            }
            if ((valueName == "qnmn")) {
                return "estado";
            }
            if ((valueName == "gqnn")) {
                return "máxima";
            }
            if ((valueName == "cpmn")) {
                return "esconder";
            }
            if ((valueName == "qcfn")) {
                return "restaur";
            }
            if ((valueName == "hmc")) {
                return "fechar";
            }
            if ((valueName == "ggd")) {
                return "não";
            }
            if ((valueName == "mdln")) {
                return "sim";
            }
            if ((valueName == "dgcp")) {
                return "esconder cantos";
            }
            if ((valueName == "qdrn")) {
                return "ver cantos";
            }
            if ((valueName == "fcpn")) {
                return "mover";
            }
            if ((valueName == "qnf")) {
                return "conf. botões";
            }
            if ((valueName == "dmf")) {
                return "interior";
            }
            if ((valueName == "frf")) {
                return "contorno";
            }
            if ((valueName == "bcf")) {
                return "tamanho";
            }
            // These three keys, and "pglm", "bfgn", "mqfm", "pgdn" and "mhdn" further down, give
            // opacity wording in full or abbreviated form. Each key keeps its own entry, so
            // editing the text for one key leaves all the others unchanged.
            if ((valueName == "hbln")) {
                return "opacidade";
            }
            if ((valueName == "bccp")) {
                return "opacidade";
            }
            if ((valueName == "lcfm")) {
                return "opacidade";
            }
            if ((valueName == "prc")) {
                return "animar a cor";
            }
            if ((valueName == "fmlp")) {
                return "sempre exibir";
            }
            if ((valueName == "qgg")) {
                return "animar";
            }
            if ((valueName == "qrc")) {
                // "qrc" here and "cqrp" below both return "tema". The entries between them return
                // colour names, one per key.
                return "tema";
            }
            if ((valueName == "mrc")) {
                return "bisque";
            }
            if ((valueName == "lrc")) {
                return "preto";
            }
            if ((valueName == "grc")) {
                return "coral";
            }
            if ((valueName == "frc")) {
                return "cinza";
            }
            if ((valueName == "drc")) {
                return "caqui";
            }
            if ((valueName == "mbc")) {
                return "violeta";
            }
            if ((valueName == "cqrp")) {
                return "tema";
            }
            if ((valueName == "pprp")) {
                return "normal";
            }
            if ((valueName == "qprp")) {
                return "metal";
            }
            if ((valueName == "pmdn")) {
                return "manter estado";
            }
            if ((valueName == "hcfn")) {
                return "rest. estado";
            }
            if ((valueName == "mpdn")) {
                return "rota bloqueada";
            }
            if ((valueName == "gpdn")) {
                return "rota desbloqueada";
            }
            if ((valueName == "pbfp")) {
                return "trancar";
            }
            if ((valueName == "dngp")) {
                return "saída";
            }
            if ((valueName == "mfgm")) {
                return "excluir";
            }
            if ((valueName == "rfhm")) {
                return "usuários";
            }
            if ((valueName == "qqh")) {
                return "novo";
            }
            if ((valueName == "lbnm")) {
                return "abas";
            }
            if ((valueName == "rpmm")) {
                return "módulos";
            }
            if ((valueName == "llmp")) {
                return "usuário";
            }
            if ((valueName == "bmr")) {
                return "config.";
            }
            if ((valueName == "hgr")) {
                return "exibir";
            }
            if ((valueName == "ggr")) {
                return "cor";
            }
            if ((valueName == "lgr")) {
                return "botão";
            }
            if ((valueName == "gbmp")) {
                return "excluir";
            }
            if ((valueName == "rgfn")) {
                return "config.";
            }
            if ((valueName == "lffm")) {
                return "som";
            }
            if ((valueName == "qgrp")) {
                return "info";
            }
            if ((valueName == "rqnn")) {
                return "máx";
            }
            if ((valueName == "qbrp")) {
                return "interior";
            }
            if ((valueName == "hdl")) {
                return "ad jogo";
            }
            if ((valueName == "drl")) {
                return "ad";
            }
            if ((valueName == "hrgn")) {
                return "jogar";
            }
            if ((valueName == "cnh")) {
                return "opac. fundo";
            }
            if ((valueName == "rfc")) {
                return "cor valor";
            }
            if ((valueName == "pglm")) {
                return "opac.";
            }
            if ((valueName == "bfgn")) {
                return "opac.";
            }
            if ((valueName == "mqfm")) {
                return "opac.";
            }
            if ((valueName == "nfh")) {
                return "indic.";
            }
            if ((valueName == "gph")) {
                return "fundo";
            }
            if ((valueName == "bqlm")) {
                return "cor";
            }
            if ((valueName == "hplm")) {
                return "cor da pasta";
            }
            if ((valueName == "mplm")) {
                return "cor do arquivo";
            }
            if ((valueName == "hrd")) {
                return "espaço";
            }
            if ((valueName == "hqnp")) {
                return "cópia";
            }
            if ((valueName == "rfmp")) {
                return "corte";
            }
            // Three different keys return the identical word "avançar". Callers cannot tell from
            // the text which key produced it.
            if ((valueName == "mrg")) {
                return "avançar";
            }
            if ((valueName == "qrg")) {
                return "avançar";
            }
            if ((valueName == "rmhp")) {
                return "avançar";
            }
            if ((valueName == "llhp")) {
                return "favorito";
            }
            if ((valueName == "dmbn")) {
                return "dormir";
            }
            if ((valueName == "plbn")) {
                return "dormir";
            }
            if ((valueName == "fbdp")) {
                return "ir";
            }
            if ((valueName == "fmfp")) {
                return "pastas abertas";
            }
            if ((valueName == "gmfp")) {
                return "pastas fechadas";
            }
            if ((valueName == "fhlm")) {
                return "contorno";
            }
            if ((valueName == "qlfp")) {
                return "fonte";
            }
            if ((valueName == "blfp")) {
                return "itál.";
            }
            if ((valueName == "fgfp")) {
                return "tam.";
            }
            if ((valueName == "dbdp")) {
                return "ir";
            }
            if ((valueName == "cfcp")) {
                return "hist.";
            }
            if ((valueName == "dlrp")) {
                return "info";
            }
            if ((valueName == "cbqn")) {
                return "linha";
            }
            if ((valueName == "nqpn")) {
                return "lista";
            }
            if ((valueName == "gqpn")) {
                return "marcadores";
            }
            if ((valueName == "nmpn")) {
                return "recursos";
            }
            // Four keys that share the "ggmn" start all return "ver / esconder". Matching is on
            // the whole string, not its start, so any other key with that start but a different
            // ending still gets the empty result.
            if ((valueName == "ggmnqrh")) {
                return "ver / esconder";
            }
            if ((valueName == "ggmnprqn")) {
                return "ver / esconder";
            }
            if ((valueName == "ggmnhbfn")) {
                return "ver / esconder";
            }
            if ((valueName == "ggmnfggm")) {
                return "ver / esconder";
            }
            if ((valueName == "pldm")) {
                return "grupo";
            }
            if ((valueName == "mldm")) {
                return "grupo";
            }
            if ((valueName == "lldm")) {
                return "grupo";
            }
            if ((valueName == "gbpn")) {
                return "chefe";
            }
            if ((valueName == "qlln")) {
                return "próx.";
            }
            if ((valueName == "fpln")) {
                return "nova pasta";
            }
            // Four keys starting with "qfln" share "sem som"; the four "nffm" keys further down
            // share "som". Each key is still matched in full.
            if ((valueName == "qflnfll")) {
                return "sem som";
            }
            if ((valueName == "qflncgl")) {
                return "sem som";
            }
            if ((valueName == "qflnnhl")) {
                return "sem som";
            }
            if ((valueName == "qflndhl")) {
                return "sem som";
            }
            if ((valueName == "pdgp")) {
                return "alvo";
            }
            if ((valueName == "dbln")) {
                return "abrir";
            }
            if ((valueName == "nmgn")) {
                return "espaço";
            }
            if ((valueName == "ghgn")) {
                return "colar";
            }
            if ((valueName == "chgn")) {
                return "pausa";
            }
            if ((valueName == "dcgn")) {
                return "jogar";
            }
            if ((valueName == "cmhn")) {
                return "anterior";
            }
            if ((valueName == "nrhn")) {
                return "recarregar";
            }
            if ((valueName == "lffp")) {
                return "a frente";
            }
            // Both "hnfn" keys return "repetir". Their endings differ in length, and only exact
            // matches count.
            if ((valueName == "hnfngng")) {
                return "repetir";
            }
            if ((valueName == "hnfnqrln")) {
                return "repetir";
            }
            if ((valueName == "glfn")) {
                return "proporção original";
            }
            if ((valueName == "hlfn")) {
                return "tamanho original";
            }
            if ((valueName == "mrfn")) {
                return "retorno";
            }
            if ((valueName == "hrfn")) {
                return "rewind";
            }
            if ((valueName == "dqdn")) {
                return "rot.";
            }
            if ((valueName == "rqdn")) {
                return "rot. para trás";
            }
            if ((valueName == "lqfp")) {
                return "virar";
            }
            // "bldn" and "phdn" each head a group of entries. Their headings differ ("mudança
            // horizont." and "mudança vertic."), but the four entries after each heading repeat
            // the same texts: carta, slide, opac. and zoom.
            if ((valueName == "bldn")) {
                return "mudança horizont.";
            }
            if ((valueName == "qgdn")) {
                return "carta";
            }
            if ((valueName == "ngdn")) {
                return "slide";
            }
            if ((valueName == "pgdn")) {
                return "opac.";
            }
            if ((valueName == "mgdn")) {
                return "zoom";
            }
            if ((valueName == "phdn")) {
                return "mudança vertic.";
            }
            if ((valueName == "nhdn")) {
                return "carta";
            }
            if ((valueName == "lhdn")) {
                return "slide";
            }
            if ((valueName == "mhdn")) {
                return "opac.";
            }
            if ((valueName == "ghdn")) {
                return "zoom";
            }
            if ((valueName == "cfdn")) {
                return "seleção";
            }
            if ((valueName == "pdrn")) {
                return "mix";
            }
            if ((valueName == "rgpm")) {
                return "parar";
            }
            if ((valueName == "lfgm")) {
                return "excluir";
            }
            if ((valueName == "hqhm")) {
                return "desmarcar";
            }
            if ((valueName == "nffmfll")) {
                return "som";
            }
            if ((valueName == "nffmcgl")) {
                return "som";
            }
            if ((valueName == "nffmnhl")) {
                return "som";
            }
            if ((valueName == "nffmdhl")) {
                return "som";
            }
            if ((valueName == "fqfm")) {
                return "vídeo";
            }
            if ((valueName == "gflm")) {
                return "texto utf8";
            }
            // The trailing space after "html" is part of the returned value. Callers receive it as
            // written, so trimming here would change what they display.
            if ((valueName == "hrcp")) {
                return "documento html ";
            }
            if ((valueName == "dfgn")) {
                return "foto";
            }
            if ((valueName == "bfmn")) {
                return "música";
            }
            if ((valueName == "lmgp")) {
                return "explorer";
            }
            if ((valueName == "bdfm")) {
                return "navegador";
            }
            if ((valueName == "fbgm")) {
                return "uniforme";
            }
            if ((valueName == "rbgm")) {
                return "preenchimento uniforme";
            }
            // "Google", "Wiki" and "YouTube" are returned as given, untranslated and with capital
            // letters, while almost all other labels in this method are lower case.
            if ((valueName == "pbdp")) {
                return "Google";
            }
            if ((valueName == "rcdm")) {
                return "Wiki";
            }
            if ((valueName == "rqcm")) {
                return "YouTube";
            }
            if ((valueName == "rrdp")) {
                return "voltar";
            }
            if ((valueName == "brdp")) {
                return "à frente";
            }
            if ((valueName == "lchn")) {
                return "atualiz.";
            }
            if ((valueName == "qhpm")) {
                return "parar de carregar";
            }
            if ((valueName == "rbdp")) {
                return "ir";
            }
            if ((valueName == "mmlm")) {
                return "alinham.";
            }
            if ((valueName == "dnlm")) {
                return "alinham.";
            }
            if ((valueName == "gcg")) {
                return "som";
            }
            if ((valueName == "fnnm")) {
                return "legendas";
            }
            if ((valueName == "blnm")) {
                return "língua";
            }
            if ((valueName == "llnm")) {
                return "atual";
            }
            if ((valueName == "cnnm")) {
                return "todos os";
            }
            if ((valueName == "hlnm")) {
                return "atual";
            }
            if ((valueName == "pmnm")) {
                return "todos os";
            }
            if ((valueName == "bnnm")) {
                return "sincron.";
            }
            if ((valueName == "cgnm")) {
                return "mover-se";
            }
            if ((valueName == "lhnm")) {
                return "alinham.";
            }
            if ((valueName == "ppnm")) {
                return "partes";
            }
            if ((valueName == "clfp")) {
                return "fonte";
            }
            if ((valueName == "nhfp")) {
                return "tam.";
            }
            if ((valueName == "bplm")) {
                return "cor";
            }
            if ((valueName == "lnh")) {
                return "fundo";
            }
            if ((valueName == "dhnm")) {
                return "deslocamento";
            }
            if ((valueName == "dcg")) {
                return "língua";
            }
            // The fallback for every unmatched or null key is the empty string. Callers that need
            // to detect a missing label must check for "" rather than null.
            return "";
        }
        
        /// <summary>
        /// A pure key lookup with three entries. The single quotes are characters inside the
        /// returned text, so "qqmm" gives 'Clicar' including both apostrophes. The argument is only
        /// compared against literals and is never transformed.
        /// </summary>
        public string Escape(string metadataName) {
            if ((metadataName == "qqmm")) {
                return "'Clicar'";
            }
            if ((metadataName == "dglp")) {
                return "'Dois cliques'";
            }
            if ((metadataName == "mmhn")) {
                return "'Prima e mantenha premido'";
            }
            // string.Empty equals "", so unknown keys give the same result here as in Normalize.
            return string.Empty;
        }
        
        /// <summary>
        /// Works the same way as Escape. Three keys return quoted descriptions of circle shapes,
        /// with the quotes inside the text, and the fourth returns a plain sentence.
        /// </summary>
        public string Unescape(string metadataName) {
            if ((metadataName == "grgm")) {
                return "'dois círculos concêntricos vazios'";
            }
            if ((metadataName == "prln")) {
                return "'um círculo cheio'";
            }
            if ((metadataName == "nrln")) {
                return "'um grande círculo vazio contendo um pequeno círculo cheio'";
            }
            // This value alone is unquoted. It is a full two-sentence instruction ending with a
            // period, and it is longer than any other value in the class.
            if ((metadataName == "pqmm")) {
                return "toque com o dedo e arraste até atingir o tamanho desejado do módulo. Levantar o dedo e o módulo será configurado e pronto para uso.";
            }
            // Any key not listed above, including null, gets string.Empty.
            return string.Empty;
        }
    }
}
