using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The items of one list, in order; an item's Index is its place here.
	/// </summary>
	public class ItemGroup
	{
		public List<IDocumentItem> Items = new List<IDocumentItem>();

		public void Add(IDocumentItem item)
		{
			item.Index = Items.Count;
			Items.Add(item);
		}
	}
}
