using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;
using static DalraVel.Tests.WidgetCardTests;

namespace DalraVel.Tests
{
	public class WidgetChartOrderManagerTests : IDisposable
	{
		readonly SourceList sources = ContentLoaders.Sources;
		readonly HybridViewBase mainView = ContentLoaders.Context.MainView;
		readonly double level = ContentLoaders.DefaultLevel;
		readonly Effect firstEffect = ContentLoaders.FirstEffect;

		public void Dispose()
		{
			ContentLoaders.Sources = sources;
			ContentLoaders.Context.MainView = mainView;
			ContentLoaders.Context.Options.IsPositive = true;
			ContentLoaders.Info.IsOn = false;
			ContentLoaders.DefaultLevel = level;
			ContentLoaders.FirstEffect = firstEffect;
			ContentLoaders.IsGuest = true;
			ContentLoaders.MenuLevel = null;
		}

		/// <summary>The menu on its host, on a chart's main view, as MainActivity joins them; the given sources are its links.</summary>
		static (ChartHost host, AndroidHost.UiLoop loop) Menu(params string[] links)
		{
			var (context, loop) = Host();
			ContentLoaders.Sources = new SourceList();
			ContentLoaders.Sources.Items.AddRange(links.Select(id => new SourceItem { Id = id, Title = "dcdn.png", Counter = id.Length }));
			var chart = new ContainerFrame(context) { DebugName = "rlqm" };
			chart.SetSize(640, 480);
			ContentLoaders.Context.MainView = chart;
			return (new ChartHost(context, chart), loop);
		}

		static List<HybridViewBase> Items(ChartHost host)
		{
			return ((LinearPanel)host.Menu.PrimaryItemsHost).Children;
		}

		static List<HybridViewBase> Trail(ChartHost host)
		{
			return ((LinearPanel)host.Menu.SecondaryItemsHost).Children;
		}

		static HybridViewBase Item(ChartHost host, OrderKind kind)
		{
			return Items(host).Single(view => view.DebugName == "nnf-bnd:" + kind + ".png");
		}

		static void Open(AndroidHost.UiLoop loop, ChartHost host, OrderKind kind)
		{
			Tap(loop, Item(host, kind), () => host.Menu.SelectedKey == kind.ToString());
		}

		static void DoubleTap(AndroidHost.UiLoop loop, HybridViewBase view)
		{
			long t = Environment.TickCount64;
			Touch(view, MotionEventActions.Down, t, t, 5, 5);
			Touch(view, MotionEventActions.Up, t, t + 40, 5, 5);
			Touch(view, MotionEventActions.Down, t + 100, t + 100, 5, 5);
			Touch(view, MotionEventActions.Up, t + 100, t + 140, 5, 5);
			Run(loop, () => false, 400);
		}

		static void Drag(HybridViewBase view, float x, float y)
		{
			long t = Environment.TickCount64;
			Touch(view, MotionEventActions.Down, t, t, 10, 10);
			Touch(view, MotionEventActions.Move, t, t + 20, x, y);
			Touch(view, MotionEventActions.Up, t, t + 200, x, y);
		}

		[Fact]
		public void J1_13_ChartOrderManager_OpensALevelExecutesALeafAndGoesBackThroughTheTrail()
		{
			var (host, loop) = Menu();
			var home = host.Session.HomeRoot;
			Assert.Equal(home.Children.Select(node => "nnf-bnd:" + node.Kind + ".png"), Items(host).Select(view => view.DebugName));
			Assert.Empty(Trail(host));

			Open(loop, host, OrderKind.InfoMenu);
			Assert.Equal(new[] { NodeState.Visible, NodeState.Visible, NodeState.Hidden }, Items(host).Select(view => view.State));
			Assert.Equal("lggn0", Trail(host).Single().DebugName);
			Assert.Same(home.Children.Single(node => node.Kind == OrderKind.InfoMenu), host.Session.SelectedItem);

			Tap(loop, Item(host, OrderKind.InfoToggle), () => ContentLoaders.Info.IsOn);
			Assert.True(ContentLoaders.Info.IsOn);

			Tap(loop, Trail(host)[0], () => host.Menu.SelectedKey == null);
			Assert.Equal(home.Children.Count, Items(host).Count);
			Assert.Empty(Trail(host));
		}

		[Fact]
		public void TheStartShowsTheMenuOnTheChartsMainView()
		{
			var (code, _, activity) = StartTests.Start();
			Assert.Equal(0, code);
			var chart = ContentLoaders.Context.MainView;
			Assert.Same(chart.View, ((MainActivity)activity).Root.GetChildAt(2));
			Assert.Equal(new[] { "cpbn", "bpbn" }, chart.Children.Select(view => view.DebugName));
		}

		[Fact]
		public void LevelsGoUpOnARootTapLinkMenusCloseHomeAndTheTrailShowsEachAncestor()
		{
			var (host, loop) = Menu("a", "b", "c");
			var root = (CardView)host.Menu.RootItemView;
			var primary = (HybridViewBase)host.Menu.PrimaryView;
			var trail = (HybridViewBase)host.Menu.SecondaryView;
			Assert.Equal((288.0, 48.0), (primary.Width, primary.Height));

			Open(loop, host, OrderKind.LinkMenu);
			Open(loop, host, OrderKind.LinkList);
			Assert.Equal(new[] { "a", "b", "c" }, Items(host).Select(view => view.Tooltip));
			Assert.Equal(new[] { "lggn0", "lggn1" }, Trail(host).Select(view => view.DebugName));
			Assert.Equal((144.0, 48.0), (trail.Width, trail.Height));

			Tap(loop, root, () => host.Menu.SelectedKey == "LinkMenu");
			Assert.Single(Trail(host));
			Tap(loop, Items(host).Single(), () => host.Menu.SelectedKey == "LinkList");
			Tap(loop, Items(host)[1], () => host.Queue.Length == 1);
			Tap(loop, root, () => host.Menu.SelectedKey == "LinkMenu");
			Tap(loop, root, () => host.Menu.SelectedKey == null);
			Assert.Empty(host.Queue);
			Assert.Equal(host.Session.HomeRoot.Children.Count, Items(host).Count);

			DoubleTap(loop, root);
			Assert.Equal(NodeState.Hidden, trail.State);
			DoubleTap(loop, root);
			Assert.Equal(NodeState.Visible, trail.State);

			Drag(root, 110, 60);
			Assert.Equal((110.0, 60.0, 110.0, 109.0), (primary.X, primary.Y, trail.X, trail.Y));
		}

		[Fact]
		public void AUsersMenuReopensAtTheLevelShownLast()
		{
			var (guest, loop) = Menu();
			Open(loop, guest, OrderKind.InfoMenu);
			ContentLoaders.IsGuest = false;
			var (user, _) = Menu();
			Assert.Equal("InfoMenu", user.Menu.SelectedKey);
			Assert.Equal(3, Items(user).Count);
		}

		[Fact]
		public void SlidersAndDialsHandTheirEditsToTheHost()
		{
			var (host, loop) = Menu();
			Open(loop, host, OrderKind.LevelMenu);
			var slider = (RangeSlider)Items(host).Single();
			var spec = (StopOrderSpec)host.Menu.ItemsByKey[slider.Id].Data;
			var scroll = (ScrollPanel)host.Menu.PrimaryPane.PrimaryValue;
			var track = slider.Children.Single(c => c.DebugName == "phbn");
			Assert.Equal(1.0, slider.Value);
			long t = Environment.TickCount64;
			Touch(track, MotionEventActions.Down, t, t, 10, 50);
			Touch(track, MotionEventActions.Move, t, t + 20, 10, 10);
			Assert.Equal((true, true, false), (spec.IsEdited, spec.IsDragging, scroll.OuterScroll.TouchEnabled));
			Assert.Equal(1.4, ContentLoaders.DefaultLevel, 6);
			Touch(track, MotionEventActions.Up, t, t + 200, 10, 10);
			Assert.Equal((false, true), (spec.IsEdited, scroll.OuterScroll.TouchEnabled));
			Assert.Equal(1.4, slider.Value, 6);

			Tap(loop, Trail(host)[0], () => host.Menu.SelectedKey == null);
			Open(loop, host, OrderKind.PrimarySeriesMenu);
			var dial = (ChartSeriesGroup)Items(host).Single();
			Drag(dial, 100, 10);
			Assert.Equal(90.0, ContentLoaders.FirstEffect.Angle);
			Assert.Equal(90.0, ((LimitOrderSpec)host.Menu.ItemsByKey[dial.Id].Data).HandleValue);
		}

		[Fact]
		public void SyncLinksFindsEachLinkCardByItsKeyDropsTheGoneAndAddsTheNewInOrder()
		{
			var (host, loop) = Menu("a", "b", "c");
			Open(loop, host, OrderKind.LinkMenu);
			Open(loop, host, OrderKind.LinkList);
			ContentLoaders.Sources.Items.RemoveAt(1);
			ContentLoaders.Sources.Items.Add(new SourceItem { Id = "d", Title = "dcdn.png" });
			host.Menu.SyncLinks();
			host.Menu.SyncLinks();
			Assert.Equal(new[] { "a", "c", "d" }, Items(host).Select(view => view.Tooltip));
			Assert.Equal(new[] { "a", "c", "d" }, host.Session.Links.Children.Select(node => node.Link.Id));
			Assert.Equal(3, host.Menu.ItemsByKey.Count);
		}

		[Fact]
		public void WidgetsFollowTheirDataOnAFullSyncAndOnlyTheQueuedOnesOnAPartialOne()
		{
			var (host, loop) = Menu();
			var level = new MenuNode { Key = "w", Level = 1 };
			var command = new CommandItem { Caption = "dcdn.png", IsChecked = true, IsDirty = true };
			var chip = new LabelRenderer { Text = "zero", Texts = { "one", "two" } };
			level.Children.Add(new MenuNode { Parent = level, Mode = ItemMode.Widget, Title = "dcdn.png", Data = command });
			level.Children.Add(new MenuNode { Parent = level, Mode = ItemMode.Widget, SourceType = ItemSourceKind.Slider, Data = chip });
			host.Menu.BuildItems(level.Children, true);
			var card = (CardView)Items(host)[0];
			var slider = (SingleSlider)Items(host)[1];

			Tap(loop, slider, () => slider.DisplayText == "two");
			Assert.Equal("two", slider.DisplayText);
			Assert.DoesNotContain(card.Children, view => view.DebugName == "qhhn");
			Assert.True(command.IsDirty);

			host.Menu.SyncFromItems(null);
			Assert.Contains(card.Children, view => view.DebugName == "qhhn");
			Assert.False(command.IsDirty);
		}
	}
}
