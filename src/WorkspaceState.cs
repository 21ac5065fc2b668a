using System.Collections.Generic;
using System.Linq;

namespace DalraVel
{
	/// <summary>
	/// The main menu's workspace: its menus, the sources of its two panes and its layout. Rebuild makes
	/// the rows of the saved order and the group tabs afresh; LoadHosts lists the screen hosts.
	/// </summary>
	public class WorkspaceState
	{
		public SourceItem PrimaryItems { get; set; } = new SourceItem();
		public SourceItem SecondaryItems { get; set; } = new SourceItem();
		public bool IsActive { get; set; }
		public ScreenLayout Layout { get; } = new ScreenLayout();

		public ListItem3 MainMenu { get; } = new ListItem3();
		public ListItem3 ResultsMenu { get; } = new ListItem3();
		public ListItem3 FilterMenu { get; } = new ListItem3();
		public ListItem3 DefaultMenu { get; } = new ListItem3();
		public ListItem3 GroupsMenu { get; } = new ListItem3();

		public void Rebuild()
		{
			MainMenu.Children = AppSettings.Preferences.ItemOrder.Select((record, i) => new ListItem3
			{
				Command = CommandKind.Action,
				Kind = AppSettings.ToItemKind(record.Key),
				IsVisible = record.IsVisible,
				Order = i,
				Parent = MainMenu
			}).ToList();
			GroupsMenu.Children = AppSettings.GroupState.Groups.Select(group => new ListItem3
			{
				Command = CommandKind.Group,
				Group = group,
				Parent = GroupsMenu
			}).ToList();
			ResultsMenu.Children.Clear();
			FilterMenu.Children.Clear();
			DefaultMenu.Children.Clear();
		}

		/// <summary>
		/// One session entry for each host, in the default menu and the results menu.
		/// </summary>
		public void LoadHosts(List<HostContext> hosts)
		{
			DefaultMenu.Children = hosts.Select(host => HostEntry(host, DefaultMenu)).ToList();
			ResultsMenu.Children = hosts.Select(host => HostEntry(host, ResultsMenu)).ToList();
		}

		/// <summary>
		/// The first entry of a host in the filter, default and results menus; null when it has none.
		/// </summary>
		public ListItem3 FindItem(HostContext host)
		{
			return FilterMenu.Children.Concat(DefaultMenu.Children).Concat(ResultsMenu.Children)
				.FirstOrDefault(entry => entry.HostKey == host.Key);
		}

		/// <summary>
		/// The filter menu lists the host entries of the key.
		/// </summary>
		public void ApplyFilter(string key)
		{
			FilterMenu.Children = DefaultMenu.Children.Where(entry => entry.HostKey == key)
				.Select(entry => HostEntry(AppSettings.FindHost(key), FilterMenu)).ToList();
		}

		private static ListItem3 HostEntry(HostContext host, ListItem3 parent)
		{
			return new ListItem3
			{
				Command = CommandKind.Session,
				HostKey = host.Key,
				IsVisible = host.IsAvailable,
				Parent = parent,
				Children = new List<ListItem3> { new ListItem3 { Command = CommandKind.Node, HostKey = host.Key } }
			};
		}
	}
}
