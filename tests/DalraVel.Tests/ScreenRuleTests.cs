using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace DalraVel.Tests
{
	public class ScreenRuleTests
	{
		/// <summary>
		/// Runs a screen's rules in full and hands back the one batch it published.
		/// </summary>
		private static async Task<List<ListItem>> Load(LayoutHost host)
		{
			var batches = new List<ChangeBatch<ListItem>>();
			host.Committed += (sender, batch) => batches.Add(batch);
			await ScreenApp.Load(host);
			return Assert.Single(batches).ToList();
		}

		private static T Control<T>(LayoutHost host, T item) where T : ListItem
		{
			host.lmmn.ldpp.Items.Add(item);
			return item;
		}

		[Fact]
		public async Task J2_03_ScreenRules_SetTheControlsOfEachScreenAndPublishThemAsOneBatch()
		{
			MainActivity app = ScreenApp.Start();

			ControlMap order = ScreenApp.Screen<ControlMap>(app, "OrderFormController");
			TradeSession trade = (TradeSession)order.lmmn;
			trade.IsActive = trade.CanEdit = true;
			trade.Bid = 3.456;
			trade.Caption = "Order";
			LabelItem bid = Control(order, new LabelItem { Kind = LabelKind.Bid });
			LabelItem caption = Control(order, new LabelItem { Kind = LabelKind.Caption });
			List<ListItem> published = await Load(order);
			Assert.Equal("3.46", bid.Text);
			Assert.Equal(Visibility.Visible, bid.Visibility);
			Assert.Equal("Order", caption.Text);
			Assert.Contains(bid, published);
			Assert.Equal("OrderFormController", app.Session.Selected);

			ControlMap properties = ScreenApp.Screen<ControlMap>(app, "PropertyListBuilder");
			HostControl control = (HostControl)properties.lmmn;
			control.IsActive = control.DetailsEnabled = true;
			LabelItem details = Control(properties, new LabelItem { Kind = LabelKind.Details });
			Assert.Contains(details, await Load(properties));
			Assert.True(details.IsChecked);
			Assert.False(control.IsReadOnly);

			ControlMap summary = ScreenApp.Screen<ControlMap>(app, "SummaryPanelBuilder");
			((ReportSettings)summary.lmmn).IsExpanded = true;
			LabelItem header = Control(summary, new LabelItem { Kind = LabelKind.DetailHeader, Visibility = Visibility.Hidden });
			Assert.Contains(header, await Load(summary));
			Assert.Equal(Visibility.Visible, header.Visibility);

			ControlMap panel = ScreenApp.Screen<ControlMap>(app, "PanelController");
			PanelState state = (PanelState)panel.lmmn;
			ItemSource source = (ItemSource)state.Document.Sources[0];
			source.Title = "Entries";
			source.qqc.Add(new global::ListItem { lrdn = ToggleState.On });
			state.Mode = PanelMode.Primary;
			panel.PrimaryLabel = Control(panel, new LabelItem());
			Assert.Contains(panel.PrimaryLabel, await Load(panel));
			Assert.Equal("Entries", panel.PrimaryLabel.Text);
			Assert.Equal(LabelKind.PrimaryActive, panel.PrimaryLabel.Kind);
			Assert.True(state.IsCollapsed == false && panel.PrimaryLabel.IsChecked);

			fgnn report = ScreenApp.Screen<fgnn>(app, "ReportBuilder");
			ESI results = (ESI)report.lmmn;
			results.frgm = ScreenKind.season;
			results.rpbp = results.lqfm = true;
			LabelItem number = Control(report, new LabelItem { Kind = LabelKind.competitorNumber });
			Assert.Contains(number, await Load(report));
			Assert.True(number.IsChecked);
			Assert.Equal(Visibility.Visible, number.Visibility);
			Assert.False(results.chfp);
		}

		[Fact]
		public async Task OrderForm_PagingShowsFromTwoPagesAndDisablesTheEndsOutsideMultipleMode()
		{
			MainActivity app = ScreenApp.Start();
			ControlMap order = ScreenApp.Screen<ControlMap>(app, "OrderFormController");
			OrderFormController rule = (OrderFormController)order.Processor;
			TradeSession trade = (TradeSession)order.lmmn;
			LabelItem previous = Control(order, new LabelItem { Kind = LabelKind.PreviousPage });
			LabelItem next = Control(order, new LabelItem { Kind = LabelKind.NextPage });

			trade.Pages.AddRange(new[] { "1", "2", "3" });
			await rule.UpdateQuantityAsync(new ChangeBatch<ListItem>());
			Assert.Equal(Visibility.Visible, next.Visibility);
			Assert.True(previous.IsDisabled);
			Assert.False(next.IsDisabled);

			trade.PageIndex = 3;
			await rule.UpdateQuantityAsync(new ChangeBatch<ListItem>());
			Assert.False(previous.IsDisabled);
			Assert.True(next.IsDisabled);

			trade.Mode = ModeKind.Multiple;
			await rule.UpdateQuantityAsync(new ChangeBatch<ListItem>());
			Assert.False(next.IsDisabled);

			trade.Pages.RemoveRange(1, 2);
			await rule.UpdateQuantityAsync(new ChangeBatch<ListItem>());
			Assert.Equal(Visibility.Hidden, previous.Visibility);
		}

		[Fact]
		public void OrderForm_ShowsOnlyTheToggleOfTheSideAndOnlyTheOppositePhase()
		{
			MainActivity app = ScreenApp.Start();
			ControlMap order = ScreenApp.Screen<ControlMap>(app, "OrderFormController");
			OrderFormController rule = (OrderFormController)order.Processor;
			TradeSession trade = (TradeSession)order.lmmn;
			trade.IsActive = trade.CanEdit = true;
			LabelItem buy = Control(order, new LabelItem { Kind = LabelKind.BuyToggle });
			LabelItem sell = Control(order, new LabelItem { Kind = LabelKind.SellToggle });
			LabelItem start = Control(order, new LabelItem { Kind = LabelKind.PhaseStart });
			LabelItem end = Control(order, new LabelItem { Kind = LabelKind.PhaseEnd });

			rule.UpdateSideSelectors(new ChangeBatch<ListItem>());
			Assert.Equal(Visibility.Visible, buy.Visibility);
			Assert.Equal(Visibility.Hidden, sell.Visibility);
			trade.Side = SideKind.Sell;
			rule.UpdateSideSelectors(new ChangeBatch<ListItem>());
			Assert.Equal(Visibility.Hidden, buy.Visibility);
			Assert.Equal(Visibility.Visible, sell.Visibility);

			trade.Phase = PhaseState.Open;
			rule.ApplyFormState(new ChangeBatch<ListItem>());
			Assert.Equal(Visibility.Hidden, start.Visibility);
			Assert.Equal(Visibility.Visible, end.Visibility);

			// A form that may not be edited is closed and shows neither phase.
			trade.CanEdit = false;
			rule.ApplyFormState(new ChangeBatch<ListItem>());
			Assert.Equal(PhaseState.Closed, trade.Phase);
			Assert.Equal(Visibility.Hidden, end.Visibility);
		}

		[Fact]
		public void PropertyList_ProgressTextGivesThePercentWithTwoDecimalsAndTheStage()
		{
			MainActivity app = ScreenApp.Start();
			ControlMap properties = ScreenApp.Screen<ControlMap>(app, "PropertyListBuilder");
			PropertyListBuilder rule = (PropertyListBuilder)properties.Processor;
			HostControl control = (HostControl)properties.lmmn;
			control.IsActive = true;
			control.Progress = new ProgressInfo { Current = 3, Total = 8 };
			control.CurrentStage.Title = "Stage";
			ActionItem text = Control(properties, new ActionItem { nbpp = ControlKind.Progress });
			NumericItem value = Control(properties, new NumericItem { nbpp = ControlKind.Progress });

			rule.AddProgressItems(new ChangeBatch<ListItem>());
			Assert.Equal("(37.50%) Stage", text.Text);
			Assert.Equal(37.5, value.Value);

			// With no total the percent is 0 and the field keeps its value.
			control.Progress.Total = 0;
			rule.AddProgressItems(new ChangeBatch<ListItem>());
			Assert.Equal("(0.00%) Stage", text.Text);
			Assert.Equal(0, control.ProgressPercent);
			Assert.Equal(37.5, value.Value);
		}

		[Theory]
		[InlineData(-1500, "-01.500")]
		[InlineData(2250, "02.250")]
		[InlineData(0, "")]
		public void Report_PenaltyIsSignedSecondsWithMillisecondsAndEmptyForNone(double milliseconds, string text)
		{
			MainActivity app = ScreenApp.Start();
			fgnn report = ScreenApp.Screen<fgnn>(app, "ReportBuilder");
			report.Crews["7:codriver"] = new dgnm { lcpn = new CrewStanding { mrlm = milliseconds } };
			LabelItem penalty = Control(report, new LabelItem { Kind = LabelKind.driverPenalties, Key = "7:codriver" });

			((ReportBuilder)report.Processor).UpdatePenaltyLabel(new ChangeBatch<ListItem>(), "7:codriver");
			Assert.Equal(text, penalty.Text);
		}
	}
}
