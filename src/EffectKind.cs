namespace DalraVel
{
	/// <summary>
	/// What is shared: catalog pages, documents or texts.
	/// </summary>
	public enum EffectKind
	{
		kUC_CatalogPages,
		kUC_CatalogDocs,
		kUC_CatalogTexts,
		// ConnectionTest, GridTest: the kinds of scene they build.
		HTTP,
		FTP,
		PLUGIN,
		iktp,
		Overlay,
		// ScreenBase: a scene shown under the others (its left panel goes first).
		Underlay,
		// RenderBenchmark: a scene drawn with a shadow.
		Shadow,
		// ExportTest: the kinds of scene a point picker and a geometry are made of, a page's row and an export.
		Runner0,
		Runner1,
		Runner2,
		Runner3,
		Q1,
		Q14,
	}
}
