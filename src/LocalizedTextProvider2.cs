/*
 * Turns short lookup keys into display text, mostly Simplified Chinese interface labels, using
 * three separate string switches. Normalize holds most of the interface vocabulary. Escape holds
 * touch gestures, and Unescape holds circle-shape descriptions plus one longer instruction. Most
 * entries are fixed literals, but the language entries in Normalize also add the result of the
 * inherited GetLanguageName for the same key. None of the lookups reads or changes instance state,
 * so once the object is built they can be called repeatedly and in any order.
 */
using System;


namespace DalraVel
{
    #region LocalizedText
    /// <summary>
    /// 本地化文本提供类
    /// </summary>
    public class LocalizedTextProvider2 : ResourceLoaderBase, ITextTransformer
    {
        /// <summary>
        /// Passes Command.Option3 and the given storage client to ResourceLoaderBase and
        /// initialises nothing itself, so any setup the lookups rely on comes from the base
        /// constructor.
        /// </summary>
        public LocalizedTextProvider2(IStorageClient storageClient)
            : base(Command.Option3, storageClient)
        { 
        
        }

        /// <summary>
        /// Returns the label for key by exact, case-sensitive ordinal comparison: "dbrn" yields
        /// "简单的菜单", while "DBRN" or " dbrn" fall through to the default. Several keys share the
        /// same text, such as the repeated "不透明度", so a label cannot be turned back into a unique
        /// key.
        /// </summary>
        public string Normalize(string key)
        {
            // A null key matches no case label and, like any unknown key, reaches the default
            // branch instead of throwing.
            switch (key)
            {
                case "dbrn": return "简单的菜单";
                case "gdgm": return "教程";
                case "pcgm": return "原大小";
                case "ncgm": return "左";
                case "mcgm": return "顶部";
                case "lcgm": return "左上";
                case "dcgm": return "上面";
                case "rcgm": return "后面";
                case "flqn": return "语言";
                // Each language entry joins a fixed Chinese language name, Environment.NewLine and
                // GetLanguageName(key), so the result spans two lines. Environment.NewLine is
                // "\r\n" on Windows and "\n" elsewhere, so the string length depends on the
                // platform. For "lgqn" the result is "英文", then a line break, then whatever
                // GetLanguageName returns for "lgqn".
                case "dlqn": return "阿拉伯语" + System.Environment.NewLine + GetLanguageName(key);
                case "ngqn": return "保加利亚语" + System.Environment.NewLine + GetLanguageName(key);
                // Unlike the entries around it, this one has no fixed prefix and no line break; it
                // returns GetLanguageName(key) alone, so its text depends entirely on the base
                // class.
                case "mgqn": return GetLanguageName(key);
                case "lgqn": return "英文" + System.Environment.NewLine + GetLanguageName(key);
                case "ggqn": return "法语" + System.Environment.NewLine + GetLanguageName(key);
                case "hgqn": return "德语" + System.Environment.NewLine + GetLanguageName(key);
                case "fgqn": return "印地文" + System.Environment.NewLine + GetLanguageName(key);
                // "fgqn" and "dgqn" carry the same prefix "印地文", so any difference between their
                // results can only come from GetLanguageName.
                case "dgqn": return "印地文" + System.Environment.NewLine + GetLanguageName(key);
                case "cgqn": return "意大利语" + System.Environment.NewLine + GetLanguageName(key);
                case "rgqn": return "日语" + System.Environment.NewLine + GetLanguageName(key);
                case "phqn": return "葡萄牙语" + System.Environment.NewLine + GetLanguageName(key);
                case "mhqn": return "罗马尼亚语" + System.Environment.NewLine + GetLanguageName(key);
                case "lhqn": return "俄语" + System.Environment.NewLine + GetLanguageName(key);
                case "hhqn": return "西班牙语" + System.Environment.NewLine + GetLanguageName(key);
                case "fhmp": return "窗帘";
                case "nqmm": return "示意";
                case "nbh": return "缺陷跟踪管理系统";
                case "qnmn": return "状态";
                case "gqnn": return "最大化";
                case "cpmn": return "隐藏";
                case "qcfn": return "还原";
                case "hmc": return "关闭";
                case "ggd": return "否";
                case "mdln": return "是";
                case "dgcp": return "隐藏角落";
                case "qdrn": return "显示角落";
                case "fcpn": return "移动";
                case "qnf": return "安装键";
                case "dmf": return "填补";
                case "frf": return "画";
                case "bcf": return "规格";
                case "hbln": return "不透明度";
                case "bccp": return "不透明度";
                case "lcfm": return "不透明度";
                case "prc": return "动画色彩";
                case "fmlp": return "永久显示";
                case "qgg": return "动态";
                case "qrc": return "主题";
                case "mrc": return "橘黄色";
                case "lrc": return "黑色";
                case "grc": return "珊瑚色";
                case "frc": return "灰色";
                case "drc": return "卡其色";
                case "mbc": return "紫色";
                case "cqrp": return "主题";
                case "pprp": return "正常";
                case "qprp": return "金属";
                case "pmdn": return "保存状态";
                case "hcfn": return "还原状态";
                case "mpdn": return "旋转锁定";
                case "gpdn": return "旋转开启";
                case "pbfp": return "锁";
                case "dngp": return "退出";
                case "mfgm": return "删除";
                case "rfhm": return "用户";
                case "qqh": return "新";
                case "lbnm": return "标签";
                case "rpmm": return "模块";
                case "llmp": return "用户";
                case "bmr": return "格局";
                case "hgr": return "屏幕";
                case "ggr": return "颜色";
                case "lgr": return "钮";
                case "gbmp": return "删除";
                case "rgfn": return "格局";
                case "lffm": return "音量";
                case "qgrp": return "信息";
                case "rqnn": return "最大化";
                case "qbrp": return "里面";
                case "hdl": return "加入播放列表";
                case "drl": return "添加";
                case "hrgn": return "播放";
                case "cnh": return "背景不透明度";
                case "rfc": return "颜色值";
                case "pglm": return "不透明度";
                case "bfgn": return "不透明度";
                case "mqfm": return "不透明度";
                case "nfh": return "书签";
                case "gph": return "背景";
                case "bqlm": return "颜色";
                case "hplm": return "文件夹颜色";
                case "mplm": return "文件颜色";
                case "hrd": return "间距";
                case "hqnp": return "复制";
                case "rfmp": return "剪切";
                case "mrg": return "快进";
                case "qrg": return "快进";
                case "rmhp": return "快进";
                case "llhp": return "最爱";
                case "dmbn": return "睡眠";
                case "plbn": return "睡眠";
                case "fbdp": return "前往";
                case "fmfp": return "全部打开";
                case "gmfp": return "全部关闭";
                case "fhlm": return "画";
                case "qlfp": return "字体";
                case "blfp": return "斜体";
                case "fgfp": return "字号";
                case "dbdp": return "前往";
                case "cfcp": return "历史";
                case "dlrp": return "信息";
                case "cbqn": return "直线";
                case "nqpn": return "列表";
                case "gqpn": return "书签";
                case "nmpn": return "资源";
                // Longer keys like these are matched whole. A shared start such as "ggmn" is not a
                // case on its own and returns the empty string.
                case "ggmnqrh": return "显示隐藏";
                case "ggmnprqn": return "显示隐藏";
                case "ggmnhbfn": return "显示隐藏";
                case "ggmnfggm": return "显示隐藏";
                case "pldm": return "组";
                case "mldm": return "组";
                case "lldm": return "组";
                case "gbpn": return "领袖";
                case "qlln": return "下一个";
                case "fpln": return "新文件夹";
                case "qflnfll": return "静音";
                case "qflncgl": return "静音";
                case "qflnnhl": return "静音";
                case "qflndhl": return "静音";
                case "pdgp": return "目标";
                case "dbln": return "打开";
                case "nmgn": return "填充";
                case "ghgn": return "粘贴";
                case "chgn": return "暂停";
                case "dcgn": return "播放";
                case "cmhn": return "前一个";
                case "nrhn": return "重装";
                case "lffp": return "快进";
                case "hnfngng": return "重复";
                case "hnfnqrln": return "重复";
                case "glfn": return "原始比例";
                case "hlfn": return "原始大小";
                case "mrfn": return "返回";
                case "hrfn": return "倒带";
                case "dqdn": return "顺时针转";
                case "rqdn": return "逆时针转";
                case "lqfp": return "翻转";
                case "bldn": return "横向";
                case "qgdn": return "卡片";
                case "ngdn": return "幻灯片";
                case "pgdn": return "不透明度";
                case "mgdn": return "缩放";
                case "phdn": return "纵向";
                case "nhdn": return "卡片";
                case "lhdn": return "幻灯片";
                case "mhdn": return "不透明度";
                case "ghdn": return "缩放";
                case "cfdn": return "选择";
                case "pdrn": return "混合";
                case "rgpm": return "停止";
                case "lfgm": return "删除";
                case "hqhm": return "取消选择";
                case "nffmfll": return "音量";
                case "nffmcgl": return "音量";
                case "nffmnhl": return "音量";
                case "nffmdhl": return "音量";
                case "fqfm": return "视频";
                // These entries mix lowercase Latin words with Chinese and are returned exactly as
                // written, including the space.
                case "gflm": return "utf8 文本";
                case "hrcp": return "html 文档";
                case "dfgn": return "图片浏览器";
                case "bfmn": return "音乐播放器";
                case "lmgp": return "浏览器";
                case "bdfm": return "浏览器";
                case "fbgm": return "统一";
                case "rbgm": return "统一填充";
                case "pbdp": return "谷歌";
                case "rcdm": return "维基百科";
                case "rqcm": return "YouTube 视频";
                case "rrdp": return "转到前一页";
                case "brdp": return "转到后一页";
                case "lchn": return "刷新";
                case "qhpm": return "停止加载";
                case "rbdp": return "前往";
                case "mmlm": return "对其";
                case "dnlm": return "对其";
                case "gcg": return "音频";
                case "fnnm": return "字幕";
                case "blnm": return "语言";
                case "llnm": return "当前";
                case "cnnm": return "全部";
                case "hlnm": return "当前";
                case "pmnm": return "全部";
                case "bnnm": return "同步";
                case "cgnm": return "移动";
                case "lhnm": return "对其";
                case "ppnm": return "部分";
                case "clfp": return "字体";
                case "nhfp": return "大小";
                case "bplm": return "颜色";
                case "lnh": return "背景";
                case "dhnm": return "偏离";
                case "dcg": return "语言";
                // Every literal entry above is non-empty, so an empty result means the key is not
                // listed, unless it came from GetLanguageName through one of the language entries.
                default: return "";
            }
        }

        /// <summary>
        /// Picks one of three gesture labels ("点击", "双击", "长按") using the same exact-match rules as
        /// Normalize. It does not escape or otherwise transform the text of key; it only selects a
        /// fixed string.
        /// </summary>
        public string Escape(string key)
        {
            switch (key)
            {
                case "qqmm": return "点击";
                case "dglp": return "双击";
                case "mmhn": return "长按";
                // Any other key returns the empty string, including keys that Normalize or
                // Unescape handle, because each method checks only its own key set.
                default: return "";
            }
        }

        /// <summary>
        /// A separate fixed lookup, not the inverse of Escape: passing one of Escape's keys here
        /// yields the empty string. Its three short entries describe circle shapes in Chinese.
        /// </summary>
        public string Unescape(string key)
        {
            switch (key)
            {
                case "grgm": return "两个空心同轴圆";
                case "prln": return "实心圆";
                case "nrln": return "一个大的空心圆和一个小的实心圆";
                // This entry returns a full English sentence instead of a Chinese label, as a
                // single string with no line breaks.
                case "pqmm": return "Touch with finger and slide until the desired size of the module is obtained. Raise the finger and the module will be set up and ready for use.";
                // As in the other lookups, an unknown or null key produces the empty string rather
                // than an exception.
                default: return "";
            }
        }
    }
    #endregion
}
