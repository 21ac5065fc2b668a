using System.Collections.Generic;

namespace DalraVel
{
	// MenuNode: ChartOrderManager's ItemState class, renamed; the name ItemState stays the enum of a tile's rank (001, 002).
	/// <summary>
	/// An entry of the menu's tree: its parent and entries, its key, kind and mode, its depth (Level), its
	/// display state, the widget it is shown by and that widget's data, the link it stands for (an Entry), its
	/// badge, and its title: the name of its picture (a link's title for an Entry).
	/// </summary>
	public class MenuNode
	{
		public MenuNode Parent;
		public List<MenuNode> Children = new List<MenuNode>();
		public string Key;
		public string Title;
		public IDirtyState Data;
		public ItemMode Mode;
		public OrderKind Kind;
		public int Level;
		public NodeState State = NodeState.Visible;
		public SourceItem Link;
		public HandleStyle Badge;
		public ItemSourceKind SourceType;

		public string GetTitle()
		{
			return Link != null ? Link.Title : Title;
		}

		/// <summary>
		/// Adds an action entry of a kind one level down, keyed and pictured by its kind; a range kind is shown
		/// by a range slider and a series kind by a dial.
		/// </summary>
		public MenuNode Add(OrderKind kind)
		{
			MenuNode child = new MenuNode { Parent = this, Level = Level + 1, Kind = kind, Key = kind.ToString(), Title = ContentLoaders.IconPath(kind.ToString()) };
			if (kind == OrderKind.SizeRange || kind == OrderKind.LevelRange || kind == OrderKind.OffsetRange || kind == OrderKind.RateRange)
			{
				child.SourceType = ItemSourceKind.Range;
			}
			else if (kind == OrderKind.PrimarySeries || kind == OrderKind.SecondarySeries)
			{
				child.SourceType = ItemSourceKind.Series;
			}
			Children.Add(child);
			return child;
		}
	}
}
