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
		// ScreenBase: a scene shown under the others (its left panel goes first).
		Underlay,
	}
}
