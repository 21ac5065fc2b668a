using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace DalraVel.Tests
{
	public class ScreenMenuTests
	{
		private static ListItem3 Entry(CommandKind command, ItemKind kind = ItemKind.None, string host = null)
		{
			return new ListItem3 { Command = command, Kind = kind, HostKey = host };
		}

		[Fact]
		public async Task J2_02_MainMenu_RunsEachCommandGroupAndTheValueFilterSelectionAndFocusCalls()
		{
			MainActivity app = ScreenApp.Start();
			ActionDispatcher menu = app.Menu;
			RuntimeSession session = app.Session;

			// Action: Connect opens the session (busy around the wait) and remembers the connection.
			await menu.ExecuteCommandAsync(Entry(CommandKind.Action, ItemKind.Connect));
			Assert.True(AppSettings.Preferences.IsConnected);
			Assert.True(session.IsOpen);
			Assert.False(session.IsBusy);
			await menu.ExecuteCommandAsync(Entry(CommandKind.Action, ItemKind.Period7));
			Assert.Equal(7, session.Period);
			ListItem3 filters = Entry(CommandKind.Action, ItemKind.FilterGroup);
			ListItem3 filter = new ListItem3 { Command = CommandKind.Action, Kind = ItemKind.Rate, Parent = filters };
			await menu.ExecuteCommandAsync(filter);
			Assert.Equal(ItemKind.Rate, AppSettings.Preferences.ActiveFilter);
			await menu.ExecuteCommandAsync(filter);
			Assert.Equal(ItemKind.None, AppSettings.Preferences.ActiveFilter);

			// Dispatch queues its payload; Session opens a host's screen; Node reloads the host's rules.
			ItemRef payload = new ItemRef { Code = "c" };
			await menu.ExecuteCommandAsync(new ListItem3 { Command = CommandKind.Dispatch, Payload = payload });
			Assert.Contains(payload, session.Queue);
			await menu.ExecuteCommandAsync(Entry(CommandKind.Session, host: "PanelController"));
			Assert.Equal("PanelController", session.Current);
			int published = 0;
			session.Find("PropertyListBuilder").Committed += (sender, batch) => published++;
			await menu.ExecuteCommandAsync(Entry(CommandKind.Node, host: "PropertyListBuilder"));
			Assert.Equal(1, published);

			// Group: the add button makes a second group, the active one.
			await menu.ExecuteCommandAsync(new ListItem3 { Command = CommandKind.Group, Group = AppSettings.GroupState.Groups.Last() });
			Assert.Equal(new[] { 1, 2, 3 }, AppSettings.GroupState.Groups.Select(g => g.Index));
			Assert.Equal("2", AppSettings.GroupState.Current.Key);
			Assert.True(session.Items["2"]);
			Assert.False(session.Items["1"]);

			// Values, attributes, filter, selection and focus.
			menu.ApplyValueChange(Entry(CommandKind.Action, ItemKind.Level), 0.25, true);
			Assert.Equal(0.25, session.Level);
			NumericItem field = new NumericItem();
			menu.ApplyValueChange(new ListItem3 { Command = CommandKind.Node, HostKey = "PanelController", Widget = field }, 3, false);
			Assert.True(field.IsPending);
			menu.ApplyValueChange(new ListItem3 { Command = CommandKind.Node, HostKey = "PanelController", Widget = field }, 4, true);
			Assert.False(field.IsPending);
			DeviceHandle device = new DeviceHandle();
			menu.ApplyAttribute(Entry(CommandKind.Action, ItemKind.CommandOn), device, new EventInfo(), true);
			Assert.True(session.Commands[device]);
			menu.ApplyFilter("ReportBuilder");
			Assert.Equal("ReportBuilder", Assert.Single(menu.ActiveWorkspace.FilterMenu.Children).HostKey);
			menu.ClearSelection("ReportBuilder");
			Assert.Empty(menu.ActiveWorkspace.FilterMenu.Children[0].Children);
			Assert.True(menu.TryFocusItem(Entry(CommandKind.Session, host: "SceneController")));
			Assert.False(menu.TryFocusItem(Entry(CommandKind.Session, host: "nothing")));
		}

		[Fact]
		public async Task MainMenu_GroupTapsSwitchAndRemoveOnlyAfterConfirmation()
		{
			MainActivity app = ScreenApp.Start();
			ActionDispatcher menu = app.Menu;
			GroupState groups = AppSettings.GroupState;
			await menu.ExecuteCommandAsync(new ListItem3 { Command = CommandKind.Group, Group = groups.Groups.Last() });
			await menu.ExecuteCommandAsync(new ListItem3 { Command = CommandKind.Group, Group = groups.Groups[0] });
			Assert.Equal(1, groups.Current.Index);

			ListItem3 tapFirst = new ListItem3 { Command = CommandKind.Group, Group = groups.Groups[0] };
			await menu.ExecuteCommandAsync(tapFirst);
			Assert.Equal(3, groups.Groups.Count);
			await menu.ExecuteCommandAsync(tapFirst);
			// The remaining group is renumbered 1 and becomes the current one, before the add button.
			Assert.Equal(new[] { 1, 2 }, groups.Groups.Select(g => g.Index));
			Assert.True(groups.Groups[0].IsActive);
			Assert.True(groups.Groups[1].IsAddButton);
			Assert.Equal(new[] { "Ungroup", "Group", "Clear", "Begin" }, app.Session.Steps.Skip(app.Session.Steps.Count - 4));
		}
	}
}
