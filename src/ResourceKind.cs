namespace DalraVel
{
	/// <summary>
	/// Where a storage choice points: the documents collection, one product's pages, documents or texts,
	/// the device root or a csv export.
	/// </summary>
	public enum ResourceKind
	{
		no_known_unit,
		one_collection,
		one_product_html,
		one_product_doc,
		one_product_text,
		csv,
		// SearchTest: an image; FilterTest: the storage choice of its image series.
		Image,
	}
}
