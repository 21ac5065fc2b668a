using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace DalraVel.Tests
{
	public class ScreenListTests
	{
		/// <summary>
		/// The list screen on one of the app's hosts: the lists of the given modes, a button of each kind
		/// (keyed by its kind) and the selection bar.
		/// </summary>
		private static ListPresenter Presenter(MainActivity app, bool actions, params ListMode[] modes)
		{
			LayoutHost host = app.Session.Find("StubTradeController");
			ListModel model = new ListModel { HasActions = actions };
			foreach (ListMode mode in modes)
			{
				model.Lists[mode] = new ItemList();
			}
			foreach (LabelKind kind in new[] { LabelKind.ModeThreeTab, LabelKind.FrequenciesTab, LabelKind.ModeTwoTab,
				LabelKind.ModeFourTab, LabelKind.Send, LabelKind.SendAlternate, LabelKind.SendAll, LabelKind.Expand,
				LabelKind.Collapse, LabelKind.HidePanel, LabelKind.ShowPanel, LabelKind.SelectOff, LabelKind.Delete,
				LabelKind.CancelSelection, LabelKind.CheckAll, LabelKind.UncheckAll })
			{
				model.Controls.Items.Add(new LabelItem { Kind = kind, Key = kind.ToString() });
			}
			model.Controls.Items.Add(new ListItem { nbpp = ControlKind.SelectionBar });
			host.Model.ListModel = model;
			return new ListPresenter(host, app.Session);
		}

		private static LabelItem Button(ListPresenter presenter, LabelKind kind)
		{
			return (LabelItem)presenter.Model.FindButton(kind);
		}

		[Fact]
		public async Task J2_05_ListPresenter_RunsTheTabExpandSelectCheckDeleteAndSendCommands()
		{
			MainActivity app = ScreenApp.Start();
			ListPresenter presenter = Presenter(app, true, ListMode.Frequencies, ListMode.ModeTwo);
			presenter.Refresh();
			Assert.Equal(ListMode.Frequencies, presenter.Model.Mode);

			await presenter.ExecuteCommandAsync("ModeTwoTab");
			Assert.Equal(ListMode.ModeTwo, presenter.Model.Mode);
			Assert.True(Button(presenter, LabelKind.ModeTwoTab).IsSelected);
			foreach (string code in new[] { "b", "a", "c" })
			{
				presenter.ApplyChangeToModeTwo(new ItemUpdateArgs { Item = new ItemRef { Code = code, GroupKey = "0" }, IsAdded = true });
			}
			ItemList list = presenter.Model.GetList(ListMode.ModeTwo);
			Assert.Equal(new[] { "a", "b", "c" }, list.Items.Select(entry => ((ItemRef)entry).Code));
			presenter.UpdateCommands();

			await presenter.ExecuteCommandAsync("Expand");
			Assert.True(presenter.Model.IsExpanded);
			Assert.Equal(Visibility.Visible, Button(presenter, LabelKind.Collapse).Display);

			await presenter.ExecuteCommandAsync("CheckAll");
			Assert.All(list.Items, entry => Assert.True(entry.IsChecked));
			await presenter.ExecuteCommandAsync("SelectOff");
			Assert.True(presenter.Model.IsSelecting);
			Assert.Equal("3", Button(presenter, LabelKind.SelectOn).Badge);

			await app.Session.OpenAsync2();
			list.Items[0].IsChecked = list.Items[2].IsChecked = false;
			await presenter.ExecuteCommandAsync("Send");
			Assert.Equal(new object[] { list.Items[1] }, app.Session.Queue);

			await presenter.ExecuteCommandAsync("Delete");
			Assert.Equal(new[] { "a", "c" }, list.Items.Select(entry => ((ItemRef)entry).Code));
			// With nothing checked selection mode ends.
			Assert.False(presenter.Model.IsSelecting);

			presenter.AddFrequency(new FrequencyInfo { Value = 20, Text = "20" });
			presenter.AddFrequency(new FrequencyInfo { Value = 10, Text = "10" });
			presenter.AddFrequency(new FrequencyInfo { Value = 15, Text = "15" });
			Assert.Equal(new decimal[] { 10, 15, 20 }, presenter.Model.GetList(ListMode.Frequencies).Items.Select(entry => ((DimensionValue)entry).Value));
			presenter.Dispose();
		}

		[Theory]
		[InlineData(ListMode.ModeTwo, ListMode.Frequencies, ListMode.Frequencies, ListMode.ModeFour)]
		[InlineData(ListMode.None, ListMode.ModeFour, ListMode.ModeFour)]
		[InlineData(ListMode.ModeFour, ListMode.ModeFour, ListMode.ModeThree, ListMode.ModeFour)]
		public void ListPresenter_AModeWithoutItsListFallsToTheFirstListThere(ListMode mode, ListMode expected, params ListMode[] lists)
		{
			ListPresenter presenter = Presenter(ScreenApp.Start(), false, lists);
			presenter.Model.Mode = mode;
			presenter.Refresh();
			Assert.Equal(expected, presenter.Model.Mode);
		}

		[Fact]
		public void ListPresenter_SendAllTakesOneCheckedEntryWithoutModeThreeAndDeleteShowsOnlyWhileSelecting()
		{
			ListPresenter presenter = Presenter(ScreenApp.Start(), true, ListMode.ModeTwo);
			presenter.Refresh();
			ItemList list = presenter.Model.GetList(ListMode.ModeTwo);
			list.Items.AddRange(new[] { new ItemRef { Code = "a", IsChecked = true }, new ItemRef { Code = "b" } });
			presenter.UpdateCommands();
			Assert.False(Button(presenter, LabelKind.SendAll).IsDisabled);
			Assert.False(Button(presenter, LabelKind.CheckAll).IsDisabled);
			Assert.Equal(Visibility.Hidden, Button(presenter, LabelKind.Delete).Display);

			list.Items[1].IsChecked = true;
			presenter.Model.IsSelecting = true;
			presenter.UpdateCommands();
			Assert.True(Button(presenter, LabelKind.SendAll).IsDisabled);
			Assert.False(Button(presenter, LabelKind.Send).IsDisabled);
			Assert.True(Button(presenter, LabelKind.CheckAll).IsDisabled);
			Assert.Equal(Visibility.Visible, Button(presenter, LabelKind.Delete).Display);

			list.Items.ForEach(entry => entry.IsChecked = false);
			presenter.UpdateCommands();
			Assert.True(Button(presenter, LabelKind.Send).IsDisabled);
			Assert.Equal(Visibility.Hidden, Button(presenter, LabelKind.Delete).Display);
		}
	}
}
