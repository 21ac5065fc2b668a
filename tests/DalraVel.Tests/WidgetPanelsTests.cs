using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;
using static DalraVel.Tests.WidgetCardTests;

namespace DalraVel.Tests
{
	public class WidgetPanelsTests
	{
		static ElementSource Model(InputEvent orientation)
		{
			return new ElementSource { Id = "e", Title = "t", Orientation = orientation, Bounds = new Bounds(0, 0, 300, 48) };
		}

		static List<HybridViewBase> Cells(PanelBase panel)
		{
			return ((LinearPanel)panel.ContentView).Children;
		}

		[Fact]
		public void J1_12_Panels_LiveControlsReachTheirHostAndPanesSizeToTheirItems()
		{
			var (context, loop) = Host();
			var host = new ImageWrapper(Model(InputEvent.Horizontal), context);
			host.Controls.Items.Add(new ChangeRecord { Id = "b1", Kind = NodeKind.Button, Title = "dcdn.png", IsEnabled = false });
			host.Controls.Items.Add(new ChangeRecord { Id = "b2", Kind = NodeKind.Button, Title = "dcdn.png" });
			host.Controls.Items.Add(new ChangeRecord { Id = "d1", Kind = NodeKind.Effect, Change = ChangeKind.FirstEffect });
			var live = new LivePanel();
			live.Attach(host);
			var cells = Cells(live);
			Assert.Equal(new[] { typeof(CardView), typeof(CardView), typeof(ChartSeriesGroup) }, cells.Select(c => c.GetType()));
			Assert.Same(live, host.Item);
			Assert.Equal((0.3f, 1f), (cells[0].Children[1].View.Alpha, cells[1].Children[1].View.Alpha));

			Tap(loop, cells[1], () => host.Activated != null);
			Assert.Equal("b2", host.Activated);

			var dial = (ChartSeriesGroup)cells[2];
			long t = Environment.TickCount64;
			Touch(dial, MotionEventActions.Down, t, t, 10, 10);
			Touch(dial, MotionEventActions.Move, t, t + 20, 100, 10);
			Assert.Equal((90.0, false), (host.FirstEffect.Angle, host.IsFinal));
			Touch(dial, MotionEventActions.Up, t, t + 200, 100, 10);
			Assert.True(host.IsFinal);

			var change = host.Controls.Items[1];
			change.IsEnabled = false;
			change.StateChanged = true;
			var batch = new ChangeBatch<ChangeRecord>();
			batch.Add(change);
			live.ApplyChanges(batch);
			Assert.Equal((0.3f, false), (cells[1].Children[1].View.Alpha, change.StateChanged));

			var element = new ElementWrapper(new ElementSource { Id = "p", Kind = TimeInForce.Fixed, Orientation = InputEvent.Horizontal, Bounds = new Bounds(0, 0, 100, 48) }, context);
			var pane = new SessionBinder();
			pane.Attach(element);
			var strip = (LinearPanel)pane.SecondaryValue;
			for (int i = 0; i < 3; i++)
			{
				var card = new CardView("dcdn.png", null, HandleKind.Standard, false, context) { DebugName = "c" + i };
				card.BuildLayers();
				strip.AddChild(card);
			}
			pane.RecalculateAll();
			Assert.Equal((100.0, 48.0), (((ScrollPanel)pane.PrimaryValue).Width, ((ScrollPanel)pane.PrimaryValue).Height));
			Assert.Equal(144.0, strip.Width);
			strip.Children[1].State = NodeState.Hidden;
			strip.Children[2].State = NodeState.Hidden;
			pane.Recalculate();
			Assert.Equal((48.0, 100.0), (((ScrollPanel)pane.PrimaryValue).Width, element.Model.Bounds.Size.Width));
			strip.Children[1].State = NodeState.Visible;
			pane.Recalculate();
			Assert.Equal(96.0, ((ScrollPanel)pane.PrimaryValue).Width);

			var column = new ElementWrapper(new ElementSource { Id = "q", Kind = TimeInForce.Fixed, Orientation = InputEvent.Vertical, Bounds = new Bounds(0, 0, 48, 100) }, context);
			var side = new SessionBinder();
			side.Attach(column);
			for (int i = 0; i < 2; i++)
			{
				var card = new CardView("dcdn.png", null, HandleKind.Standard, false, context) { DebugName = "v" + i };
				card.BuildLayers();
				((LinearPanel)side.SecondaryValue).AddChild(card);
				side.Recalculate();
			}
			Assert.Equal((96.0, 100.0), (((ScrollPanel)side.PrimaryValue).Height, column.Model.Bounds.Size.Height));
		}

		[Fact]
		public void SourcesAndDebugEntriesAreListedAndTheMainSourceStays()
		{
			var (context, loop) = Host();
			ContentLoaders.Sources = new SourceList();
			ContentLoaders.Sources.Items.Add(new SourceItem { Id = "main", Title = "dcdn.png", IsMain = true });
			ContentLoaders.Sources.Items.Add(new SourceItem { Id = "s2", Title = "dcdn.png", Counter = 4 });
			var host = new TextWrapper(Model(InputEvent.Horizontal), context);
			var remote = new RemotePanel();
			remote.Attach(host);
			var cells = Cells(remote);
			Assert.Equal(new[] { "main", "s2" }, cells.Select(c => c.Tooltip));
			Assert.Equal("4", ((CardView)cells[1]).LabelText);

			long t = Environment.TickCount64;
			Touch(cells[1], MotionEventActions.Down, t, t, 5, 5);
			Run(loop, () => ContentLoaders.Sources.Items.Count == 1, 2000);
			Touch(cells[1], MotionEventActions.Up, t, Environment.TickCount64, 5, 5);
			Assert.Equal("main", ContentLoaders.Sources.Items.Single().Id);
			remote.SyncWithSource();
			Assert.Single(Cells(remote));

			var lines = new LineElement(Model(InputEvent.Vertical), context);
			lines.Debug.Entries.Add(new SceneDescription { Id = "x1", Title = "dcdn.png" });
			var debug = new DebugPanel();
			debug.Attach(lines);
			Tap(loop, Cells(debug)[0], () => lines.ShownEntry != null);
			Assert.Equal("x1", lines.ShownEntry);
		}

		[Fact]
		public void TransfersAreListedSelectedNotifiedAndClosed()
		{
			var (context, loop) = Host();
			AppState.Items["r1"] = new DebugItem { Title = "dcdn.png", Key = "r1", IsEmergency = true };
			AppState.Items["r2"] = new DebugItem { Title = "dcdn.png", Key = "r2" };
			var session = new TransferSession(Model(InputEvent.Vertical), context);
			session.Queue.Requests.Add(new TransferRequest { Id = "r1" });
			session.Queue.Requests.Add(new TransferRequest { Id = "r2" });
			var transfers = new DownloadManager();
			transfers.Initialize(session);
			var cells = Cells(transfers);
			Assert.Equal(new[] { "r1", "r2" }, cells.Select(c => c.Tooltip));

			Tap(loop, cells[1], () => session.Selected != null);
			Tap(loop, cells[0], () => session.Notified.Count == 1);
			Assert.Equal(("r2", "r1"), (session.Selected, session.Notified[0]));

			int parts = cells[0].Children.Count;
			transfers.MarkItemStatus("r1");
			Assert.Equal(parts + 1, cells[0].Children.Count);
			transfers.UpdateSelection(new List<string> { "r1" });
			Assert.Equal((NodeState.Visible, NodeState.Hidden), (cells[0].State, cells[1].State));

			long t = Environment.TickCount64;
			Touch(cells[1], MotionEventActions.Down, t, t, 5, 5);
			Run(loop, () => session.Queue.Requests.Count == 1, 2000);
			Touch(cells[1], MotionEventActions.Up, t, Environment.TickCount64, 5, 5);
			Assert.Equal("r1", session.Queue.Requests.Single().Id);
		}

		static SceneRenderer PageScene(object context, out SessionBinder toolbar)
		{
			var scene = new SceneRenderer(context);
			var settings = scene.Settings;
			settings.ShowPriceLevels = true;
			settings.ShowOrders = true;
			settings.BaseSize = new Dimensions(300, 600);
			settings.Frame = new Bounds(0, 0, 300, 600);
			foreach (int value in new[] { 10, 20, 30, 40, 50, 60, 70, 80 })
				settings.GetGroup(NodeKind2.PriceLevels).Add(new PageItem { Value = value, Kind = NodeKind2.PriceLevels, Name = "p" + value });
			foreach (string name in new[] { "a", "b", "c" })
				settings.GetGroup(NodeKind2.Orders).Add(new FileItem { Path = "/o/" + name, Name = name, Kind = NodeKind2.Orders });
			settings.Toolbar.Items.Add(new CommandItem { Key = "open", ImageName = "dcdn.png", PaneId = ItemKind2.Control, Quality = RenderQuality.toggle });
			var element = new ElementWrapper(new ElementSource { Id = "tb", Bounds = new Bounds(0, 0, 300, 48) }, context);
			toolbar = new SessionBinder();
			toolbar.Attach(element);
			((PaneView)toolbar).Kind = ItemKind2.Control;
			element.Item = toolbar;
			scene.Panes.Add(element);
			return scene;
		}

		[Fact]
		public void ThePagePanelListsItsLevelsOpensItsToolbarItemsAndSelectsRows()
		{
			var (context, loop) = Host();
			var scene = PageScene(context, out var toolbar);
			var chart = new DataSource { Key = "chart", ImageName = "dcdn.png", PaneId = ItemKind2.Control, Orientation = InputEvent.Vertical };
			scene.Settings.Toolbar.Items.Add(chart);
			var panel = new PageCachePanel();
			panel.Initialize(scene);
			var frame = (ContainerFrame)panel.Container;
			var levels = frame.Children.OfType<ScrollPanel>().Single(p => p.DebugName == "PriceLevelsqfpn");
			var card = ((LinearPanel)toolbar.SecondaryValue).Children.OfType<CardView>().Single();
			var view = ((LinearPanel)toolbar.SecondaryValue).Children.OfType<ScaledChartView>().Single();
			Assert.Equal((40.0, InputEvent.Vertical), (view.Width, chart.Orientation));
			Assert.True(card.Children.Count > 0);
			Tap(loop, card, () => scene.Opened != null);
			Assert.Equal("open", scene.Opened);

			Assert.Equal(new[] { "10", "20", "30", "40", "50", "60", "70", "80" }, Rows(levels).Select(row => Texts(row)[3]));
			panel.InsertPriceLevel(new PageItem { Value = 5, Kind = NodeKind2.PriceLevels, Name = "p5" });
			Assert.Equal("5", Texts(Rows(levels)[0])[3]);
		}

		static List<Android.Views.View> Rows(ScrollPanel list)
		{
			var rows = (ViewGroup)((ViewGroup)((ViewGroup)list.View).GetChildAt(0)).GetChildAt(0);
			return Enumerable.Range(0, rows.ChildCount).Select(i => rows.GetChildAt(i)).ToList();
		}

		/// <summary>The texts a row shows, one per label (its main text view), in order.</summary>
		static List<string> Texts(Android.Views.View view)
		{
			var texts = new List<string>();
			var group = view as ViewGroup;
			if (group == null)
				return texts;
			var views = Enumerable.Range(0, group.ChildCount).Select(i => group.GetChildAt(i)).ToList();
			if (views.Count > 0 && views.All(v => v is Android.Widget.TextView))
				texts.Add(((Android.Widget.TextView)views.Last()).Text);
			else
				foreach (var child in views)
					texts.AddRange(Texts(child));
			return texts;
		}
	}
}
