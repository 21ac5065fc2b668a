/*
 * Maps short string keys to fixed Japanese interface labels for a provider that is built on
 * ResourceLoaderBase and implements ITextTransformer. The constructor only forwards a storage
 * client and a fixed command value to the base class; none of the three lookup methods reads that
 * client or any other instance state. Normalize holds the main label table, Escape covers three
 * touch-gesture names, and Unescape covers shape descriptions and one English instruction. Each
 * method is a single switch on exact key text, returns an empty string for any key it does not
 * list, and can be called in any order.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DalraVel
{
	/// <summary>
	/// Besides the constructor, its three public lookups only read their argument and the class
	/// keeps no fields, so a single instance can answer repeated calls in any order without setup
	/// beyond construction.
	/// </summary>
	public class LocalizedTextProvider : ResourceLoaderBase, ITextTransformer
	{
		/// <summary>
		/// Always passes Command.Option10 to the base constructor along with the given client, so
		/// callers choose the storage client but never the command value; the lookups below do not
		/// use either.
		/// </summary>
		public LocalizedTextProvider (IStorageClient _localization)
			: base(Command.Option10, _localization)
		{}

        /// <summary>
        /// Returns the Japanese label for key. Most cases return a literal, while the language
        /// cases also call GetLanguageName with the same key, so only they depend on code outside
        /// this method.
        /// </summary>
        public string Normalize(string key) {
            // C# string switch matching is exact and ordinal, so case and spacing must match a
            // listed key; for example "DBRN" or " dbrn" falls through to the default. A null key
            // also matches no case and reaches the default instead of throwing.
            switch (key) {
                case "dbrn":
                        return "シンプルなメニュー";
                case "gdgm":
                        return "チュートリアル";
                case "pcgm":
                        return "原寸";
                case "ncgm":
                        return "左";
                case "mcgm":
                        return "上";
                case "lcgm":
                        return "左上";
                case "dcgm":
                        return "一番上";
                case "rcgm":
                        return "一番下";
                case "flqn":
                        return "言語";
                case "dlqn":
                        // Language entries are two lines: the Japanese language name, then
                        // Environment.NewLine, then whatever GetLanguageName returns for the same
                        // key. For "lgqn" the result is "英語", a newline, then that call's text.
                        // Environment.NewLine is "\r\n" on Windows and "\n" elsewhere, so code
                        // that measures or splits these labels should not assume one separator.
                        return "アラビア語" + System.Environment.NewLine + GetLanguageName(key);
                case "ngqn":
                        return "ブルガリア語" + System.Environment.NewLine + GetLanguageName(key);
                case "mgqn":
                        return "中国語" + System.Environment.NewLine + GetLanguageName(key);
                case "lgqn":
                        return "英語" + System.Environment.NewLine + GetLanguageName(key);
                case "ggqn":
                        return "フランス語" + System.Environment.NewLine + GetLanguageName(key);
                case "hgqn":
                        return "ドイツ語" + System.Environment.NewLine + GetLanguageName(key);
                case "fgqn":
                        return "ヒンディー語" + System.Environment.NewLine + GetLanguageName(key);
                case "dgqn":
                        return "ヒンディー語" + System.Environment.NewLine + GetLanguageName(key);
                case "cgqn":
                        return "イタリア語" + System.Environment.NewLine + GetLanguageName(key);
                case "rgqn":
                        // Unlike the other language entries, this one has no Japanese prefix or
                        // line break, so the whole result is the return value of
                        // GetLanguageName("rgqn").
                        return GetLanguageName(key);
                case "phqn":
                        return "ポルトガル語" + System.Environment.NewLine + GetLanguageName(key);
                case "mhqn":
                        return "ルーマニア語" + System.Environment.NewLine + GetLanguageName(key);
                case "lhqn":
                        return "ロシア語" + System.Environment.NewLine + GetLanguageName(key);
                case "hhqn":
                        return "スペイン語" + System.Environment.NewLine + GetLanguageName(key);
                case "fhmp":
                        return "カーテン";
                case "nqmm":
                        return "ヒント";
                case "nbh":
                        return "バグ管理システム";
                case "qnmn":
                        return "状態";
                case "gqnn":
                        return "最大化";
                case "cpmn":
                        return "最小化";
                case "qcfn":
                        return "戻す";
                case "hmc":
                        return "閉じる";
                case "ggd":
                        return "いいえ";
                case "mdln":
                        return "はい";
                case "dgcp":
                        return "コーナーを隠す";
                case "qdrn":
                        return "コーナーを見せる";
                case "fcpn":
                        return "動かす";
                case "qnf":
                        return "ボタンを設定";
                case "dmf":
                        return "塗りつぶし";
                case "frf":
                        return "輪郭";
                case "bcf":
                        return "大きさ";
                case "hbln":
                        // Several distinct keys return the same text, as "hbln", "bccp" and "lcfm"
                        // all do here. A label therefore cannot be mapped back to a single key,
                        // and changing one case leaves the others unchanged.
                        return "不透明度";
                case "bccp":
                        return "不透明度";
                case "lcfm":
                        return "不透明度";
                case "prc":
                        return "色のアニメーション";
                case "fmlp":
                        return "ディスプレイいつもアクティブ";
                case "qgg":
                        return "アニメーション";
                case "qrc":
                        return "テーマ";
                case "mrc":
                        return "ビスク";
                case "lrc":
                        return "黒い";
                case "grc":
                        return "さんご色";
                case "frc":
                        return "灰色";
                case "drc":
                        return "カーキ色";
                case "mbc":
                        return "パープル";
                case "cqrp":
                        return "テーマ";
                case "pprp":
                        return "ノーマル";
                case "qprp":
                        return "金属";
                case "pmdn":
                        return "設定を保存する";
                case "hcfn":
                        return "設定を復元する";
                case "mpdn":
                        return "回転ロック";
                case "gpdn":
                        return "回転アンロック";
                case "pbfp":
                        return "鍵を掛ける";
                case "dngp":
                        return "終了";
                case "mfgm":
                        return "削除";
                case "rfhm":
                        return "ユーザー";
                case "qqh":
                        return "新";
                case "lbnm":
                        return "タブ";
                case "rpmm":
                        return "モジュール";
                case "llmp":
                        return "ユーザー";
                case "bmr":
                        return "配置";
                case "hgr":
                        return "画面";
                case "ggr":
                        return "色彩";
                case "lgr":
                        return "抓み";
                case "gbmp":
                        return "削除";
                case "rgfn":
                        return "配置";
                case "lffm":
                        return "音量";
                case "qgrp":
                        return "情報";
                case "rqnn":
                        return "マックス";
                case "qbrp":
                        return "中";
                case "hdl":
                        return "加えて再生";
                case "drl":
                        return "加えて";
                case "hrgn":
                        return "再生";
                case "cnh":
                        return "背景の不透明度";
                case "rfc":
                        return "色の値";
                case "pglm":
                        return "不透明度";
                case "bfgn":
                        return "不透明度";
                case "mqfm":
                        return "不透明度";
                case "nfh":
                        return "ブックマーク";
                case "gph":
                        return "背景";
                case "bqlm":
                        return "色";
                case "hplm":
                        return "フォルダーの色";
                case "mplm":
                        return "ファイルの色";
                case "hrd":
                        return "文字間隔";
                case "hqnp":
                        return "コピー";
                case "rfmp":
                        return "切り取る";
                case "mrg":
                        return "早送り";
                case "qrg":
                        return "早送り";
                case "rmhp":
                        return "早送り";
                case "llhp":
                        return "お気に入り";
                case "dmbn":
                        return "スリープ";
                case "plbn":
                        return "スリープ";
                case "fbdp":
                        return "行く";
                case "fmfp":
                        return "すべて開いている";
                case "gmfp":
                        return "すべて閉じている";
                case "fhlm":
                        return "輪郭";
                case "qlfp":
                        return "フォント";
                case "blfp":
                        return "イタリック";
                case "fgfp":
                        return "大きさ";
                case "dbdp":
                        return "行く";
                case "cfcp":
                        return "履歴";
                case "dlrp":
                        return "情報";
                case "cbqn":
                        return "線";
                case "nqpn":
                        return "リスト";
                case "gqpn":
                        return "ブックマーク";
                case "nmpn":
                        return "リソース";
                case "ggmnqrh":
                        // These four keys all return the same hide/show label, so each must be
                        // edited separately if that wording changes.
                        return "隠す・見せる";
                case "ggmnprqn":
                        return "隠す・見せる";
                case "ggmnhbfn":
                        return "隠す・見せる";
                case "ggmnfggm":
                        return "隠す・見せる";
                case "pldm":
                        return "群";
                case "mldm":
                        return "群";
                case "lldm":
                        return "群";
                case "gbpn":
                        return "首領";
                case "qlln":
                        return "次";
                case "fpln":
                        return "新しいフォルダー";
                case "qflnfll":
                        // All four keys in this group return the same silent label, and the four
                        // volume keys further down share their own label the same way.
                        return "音無し";
                case "qflncgl":
                        return "音無し";
                case "qflnnhl":
                        return "音無し";
                case "qflndhl":
                        return "音無し";
                case "pdgp":
                        return "ターゲット";
                case "dbln":
                        return "開ける";
                case "nmgn":
                        return "バッファ";
                case "ghgn":
                        return "ペースト";
                case "chgn":
                        return "一時停止";
                case "dcgn":
                        return "再生";
                case "cmhn":
                        return "前の";
                case "nrhn":
                        return "再読込み";
                case "lffp":
                        return "進み";
                case "hnfngng":
                        return "連続再生";
                case "hnfnqrln":
                        return "連続再生";
                case "glfn":
                        return "元の比率";
                case "hlfn":
                        return "元のサイズ";
                case "mrfn":
                        return "戻る";
                case "hrfn":
                        return "巻き戻し";
                case "dqdn":
                        return "回転";
                case "rqdn":
                        return "逆回転";
                case "lqfp":
                        return "反転";
                case "bldn":
                        return "水平方向の変更";
                case "qgdn":
                        return "カード";
                case "ngdn":
                        return "スライド";
                case "pgdn":
                        return "不透明度";
                case "mgdn":
                        return "ズーム";
                case "phdn":
                        return "垂直の変更";
                case "nhdn":
                        return "カード";
                case "lhdn":
                        return "スライド";
                case "mhdn":
                        return "不透明度";
                case "ghdn":
                        return "ズーム";
                case "cfdn":
                        return "選択";
                case "pdrn":
                        return "シャッフル";
                case "rgpm":
                        return "ストップ";
                case "lfgm":
                        return "削除";
                case "hqhm":
                        return "選択解除";
                case "nffmfll":
                        // Like the silent group above, these four keys return identical text, so
                        // editing one case leaves the other three unchanged.
                        return "音量";
                case "nffmcgl":
                        return "音量";
                case "nffmnhl":
                        return "音量";
                case "nffmdhl":
                        return "音量";
                case "fqfm":
                        return "ビデオ";
                case "gflm":
                        return "utf-8 テキスト";
                case "hrcp":
                        return "HTMLドキュメント";
                case "dfgn":
                        return "写真";
                case "bfmn":
                        return "音楽";
                case "lmgp":
                        return "エクスプローラ";
                case "bdfm":
                        return "ウエブブラウザ";
                case "fbgm":
                        return "一定";
                case "rbgm":
                        return "一定な塗りつぶし";
                case "pbdp":
                        return "グーグル";
                case "rcdm":
                        return "ウィキペディア";
                case "rqcm":
                        return "Youtube";
                case "rrdp":
                        return "戻る";
                case "brdp":
                        return "進む";
                case "lchn":
                        return "リフレッシュ";
                case "qhpm":
                        return "読み込みを停止";
                case "rbdp":
                        return "ウェブアドレス先へ";
                case "mmlm":
                        return "整列する";
                case "dnlm":
                        return "整列する";
                case "gcg":
                        return "音";
                case "fnnm":
                        return "字幕";
                case "blnm":
                        return "言語";
                case "llnm":
                        return "現行曲";
                case "cnnm":
                        return "全部";
                case "hlnm":
                        return "現行曲";
                case "pmnm":
                        return "全部";
                case "bnnm":
                        return "同期する";
                case "cgnm":
                        return "動かす";
                case "lhnm":
                        return "整列する";
                case "ppnm":
                        return "パーツ";
                case "clfp":
                        return "フォント";
                case "nhfp":
                        return "大きさ";
                case "bplm":
                        return "色";
                case "lnh":
                        return "背景";
                case "dhnm":
                        return "オフセット";
                case "dcg":
                        return "言語";
                // Any key not listed, including null, yields an empty string rather than an
                // exception or the key itself, so callers must treat "" as the not-found result.
                default:
                        return "";
            }
        }

        /// <summary>
        /// Despite its name, this method does no character escaping: it is a three-entry lookup
        /// that returns the Japanese word for tap, double tap or long press. The result does not
        /// depend on Normalize, so a key listed here and not in Normalize gets "" from Normalize.
        /// </summary>
        public string Escape(string key) {
            switch (key) {
                case "qqmm":
                        return "タップ";
                case "dglp":
                        return "ダブルタップ";
                case "mmhn":
                        return "長押し";
                default:
                        // Keys outside the three gesture entries, including null, return an empty
                        // string.
                        return "";
            }
        }

        /// <summary>
        /// Like Escape, this is a plain lookup rather than an inverse transform:
        /// Unescape(Escape(x)) does not restore x, because the two methods share no keys.
        /// </summary>
        public string Unescape(string key) {
            switch (key) {
                case "grgm":
                        // These three entries describe circle shapes in Japanese using full-width
                        // digits, such as "２" and "１", so callers that compare or parse this text
                        // should not expect ASCII digits.
                        return "２つの同心円";
                case "prln":
                        return "１つの塗りつぶした円";
                case "nrln":
                        return "１つの大きな空の円とその中に小さい塗りつぶした円";
                case "pqmm":
                        // This one entry returns English text, a step-by-step instruction on
                        // sliding a finger to size a module, so this method's output is not always
                        // Japanese.
                        return "Touch with finger and slide until the desired size of the module is obtained. Raise the finger and the module will be set up and ready for use.";
                default:
                        // Any other key, including null, returns an empty string.
                        return "";
            }
        }
	}
}
