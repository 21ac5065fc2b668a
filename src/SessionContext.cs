namespace DalraVel
{
	/// <summary>
	/// The menu's session (ChartHost.Session): where the menu lies on the chart (Layout), the panes of its
	/// entries and its trail (each an element shown by a pane), its trees, the level selected, the orientation
	/// its widgets take, how far its pane is moved up, and whether its trail shows.
	/// The home menu (which a guest opens) holds a menu for each of the app's values, with its slider or dial,
	/// the info menu, and the link menu with the link list: an entry for each source the app is connected to.
	/// </summary>
	public class SessionContext
	{
		/// <summary>
		/// The menu's place on the chart (its origin and orientation), the room it has, and whether its trail
		/// goes above it.
		/// </summary>
		public class MenuLayout
		{
			public Bounds Bounds = new Bounds();
			public Size Available = new Size();
			public bool IsFlipped;

			/// <summary>
			/// The trail goes above the menu when the menu lies in the lower half of its room.
			/// </summary>
			public void Arrange()
			{
				IsFlipped = Bounds.Location.Y > Available.Height / 2;
			}
		}

		public MenuLayout Layout = new MenuLayout();
		public ElementSource PrimaryLayout = new ElementSource { Id = "cpbn" };
		public ElementSource SecondaryLayout = new ElementSource { Id = "bpbn" };
		public MenuNode HomeRoot = new MenuNode();
		public MenuNode GuestRoot;
		public MenuNode UserRoot;
		public MenuNode Links;
		public MenuNode SelectedItem;
		public InputEvent Orientation = InputEvent.Horizontal;
		public double ScrollOffset;
		public bool ShowSecondary = true;

		public SessionContext()
		{
			foreach (OrderKind[] menu in new[] {
				new[] { OrderKind.SizeMenu, OrderKind.SizeRange }, new[] { OrderKind.LevelMenu, OrderKind.LevelRange },
				new[] { OrderKind.RateMenu, OrderKind.RateRange }, new[] { OrderKind.OffsetMenu, OrderKind.OffsetRange },
				new[] { OrderKind.PrimarySeriesMenu, OrderKind.PrimarySeries }, new[] { OrderKind.SecondarySeriesMenu, OrderKind.SecondarySeries },
				new[] { OrderKind.InfoMenu, OrderKind.InfoToggle, OrderKind.PositiveItem, OrderKind.NegativeItem },
				new[] { OrderKind.LinkMenu, OrderKind.LinkList } })
			{
				MenuNode node = HomeRoot.Add(menu[0]);
				for (int index = 1; index < menu.Length; index++)
				{
					node.Add(menu[index]);
				}
			}
			Links = HomeRoot.Children.Find(node => node.Kind == OrderKind.LinkMenu).Children[0];
			foreach (SourceItem source in ContentLoaders.Sources.Items)
			{
				Links.Children.Add(new MenuNode { Mode = ItemMode.Entry, Link = source, Parent = Links, Level = Links.Level + 1 });
			}
			GuestRoot = HomeRoot;
			Update();
		}

		/// <summary>
		/// The entry whose entries hold the item, searched from the node down (from the home menu for null).
		/// </summary>
		public MenuNode FindParent(MenuNode item, MenuNode node)
		{
			node = node ?? HomeRoot;
			if (node.Children.Contains(item))
			{
				return node;
			}
			foreach (MenuNode child in node.Children)
			{
				MenuNode parent = FindParent(item, child);
				if (parent != null)
				{
					return parent;
				}
			}
			return null;
		}

		public void Select(MenuNode item)
		{
			SelectedItem = item;
		}

		/// <summary>
		/// Both panes run along the session's orientation; the entries' pane starts one cell in, past the root card.
		/// </summary>
		public void Update()
		{
			PrimaryLayout.Orientation = Orientation;
			SecondaryLayout.Orientation = Orientation;
			PrimaryLayout.Bounds.Location = Orientation == InputEvent.Horizontal ? new Point(ContentLoaders.CellSize, 0) : new Point(0, ContentLoaders.CellSize);
		}
	}
}
