using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// A group of items: the items of one list, in order (an item's Index is its place here); the options
	/// panel (002) compares a control's group with the list group.
	/// </summary>
	public class ItemGroup
	{
		public static readonly ItemGroup List = new ItemGroup();

		public List<IDocumentItem> Items = new List<IDocumentItem>();

		public void Add(IDocumentItem item)
		{
			item.Index = Items.Count;
			Items.Add(item);
		}

		// ExportTest: the kind of list the group is.
		public NodeKind2 Kind;
	}
}
