using System;
using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// What the page panel shows: which lists, the one active, whether rows are renamed by path, the items of
	/// each list, the toolbar's items, and the panel's frame, measured at a scale (its size is its frame's size
	/// times the scale).
	/// </summary>
	public class PanelSettings
	{
		public class ToolbarSpec
		{
			public List<IDirtyState> Items = new List<IDirtyState>();
		}

		public NodeKind2 ActiveKind = NodeKind2.PriceLevels;
		public bool ShowOrders;
		public bool ShowPriceLevels;
		public bool ShowTape;
		public bool ShowTimeSales;
		public bool UsePathNames;
		public GroupMap Groups = new GroupMap();
		public ToolbarSpec Toolbar = new ToolbarSpec();
		public Bounds Frame = new Bounds();
		public Size BaseSize = new Size();
		public double Scale = 1;

		public ItemGroup GetGroup(NodeKind2 kind)
		{
			ItemGroup group;
			if (!Groups.TryGetValue(kind, out group))
				Groups[kind] = group = new ItemGroup();
			return group;
		}

		public void Measure(double scale)
		{
			Frame.Size = new Size(BaseSize.Width * scale, BaseSize.Height * scale);
		}

		public static NodeKind2 ParseKind(string name)
		{
			return (NodeKind2)Enum.Parse(typeof(NodeKind2), name);
		}

		// ScheduleView: the extension of the media that a schedule shows (ViewUtils.GetMediaKind gives the kind of
		// store its pages are listed from), and what cancels the loads of their children.
		public string DisplayMode = "";
		public System.Threading.CancellationToken Token;

		// ExportTest: the groups are keyed by their kind (a group added on its own goes under its kind); the
		// panel's group of headers and sources, its canvas and the region inset in it, and the elements and
		// resources placed there.
		public class GroupMap : Dictionary<NodeKind2, ItemGroup>
		{
			public void Add(ItemGroup group)
			{
				this[group.Kind] = group;
			}
		}

		public GroupModel Group = new GroupModel();
		public Size CanvasSize = new Size();
		public Bounds Region = new Bounds();
		public List<ElementSource> Elements = new List<ElementSource>();
		public List<ResourceSource> Resources = new List<ResourceSource>();
	}
}
