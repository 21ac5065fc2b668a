using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Views;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;
using static DalraVel.Tests.WidgetCardTests;

namespace DalraVel.Tests
{
	public class WidgetScheduleViewTests
	{
		/// <summary>A folder with the given files (a name ending in / is an empty folder).</summary>
		static string Folder(params string[] names)
		{
			string root = Path.Combine(Path.GetTempPath(), "schedule" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			foreach (string name in names)
			{
				string path = Path.Combine(root, name);
				Directory.CreateDirectory(name.EndsWith("/") ? path : Path.GetDirectoryName(path));
				if (!name.EndsWith("/"))
					File.WriteAllText(path, "");
			}
			return root;
		}

		/// <summary>A schedule of the folder's page, in a frame of 300 by the height (rows start a row down).</summary>
		static ScheduleView Schedule(object context, string folder, double height, out ScenePresenter presenter)
		{
			presenter = new ScenePresenter(context);
			presenter.Model.Frame = new Bounds(0, 0, 300, height);
			presenter.Model.Timelines.Add(new PageModel { Key = folder, Id = new ResponseEntry(ResourceKind.no_known_unit, true, folder, 0), Kind = MediaKind.Loading });
			var view = new ScheduleView();
			view.Initialize(presenter);
			return view;
		}

		static ElementCollection List(ScheduleView view)
		{
			return (ElementCollection)typeof(ScheduleView).GetField("rows", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
		}

		static List<TimelineControl> Rows(ScheduleView view)
		{
			return List(view).Items.Cast<TimelineControl>().ToList();
		}

		static string[] Names(ScheduleView view)
		{
			return Rows(view).Select(row => Path.GetFileName(row.Caption)).ToArray();
		}

		static TimelineControl Row(ScheduleView view, string name)
		{
			return Rows(view).Single(row => Path.GetFileName(row.Caption) == name);
		}

		/// <summary>Taps a page's expander and waits for its rows to be in.</summary>
		static void Expand(AndroidHost.UiLoop loop, ScheduleView view, string name)
		{
			bool loaded = false;
			EventHandler<EventArgs> done = (s, e) => loaded = true;
			view.ChildrenLoaded += done;
			Tap(loop, Row(view, name).Children[0], () => loaded, 5000);
			view.ChildrenLoaded -= done;
			Assert.True(loaded);
		}

		[Fact]
		public void J1_12_ScheduleView_ShowsItsOutlineLoadsAPageOnExpandingAndOpensItsToolbarItems()
		{
			var (context, loop) = Host();
			string folder = Folder("a/c.mp4", "a/d.mp3", "b.txt");
			var presenter = new ScenePresenter(context);
			presenter.Model.Frame = new Bounds(0, 0, 300, 400);
			presenter.Model.Timelines.Add(new PageModel { Key = folder, Id = new ResponseEntry(ResourceKind.no_known_unit, true, folder, 0), Kind = MediaKind.Loading });
			presenter.Model.Content.Items.Add(new CommandItem { Key = "open", ImageName = "dcdn.png", PaneId = ItemKind2.Control });
			var element = new ElementWrapper(new ElementSource { Id = "tb", Bounds = new Bounds(0, 0, 300, 48) }, context);
			var toolbar = new SessionBinder();
			toolbar.Attach(element);
			((PaneView)toolbar).Kind = ItemKind2.Control;
			element.Item = toolbar;
			presenter.Panes.Add(element);
			var view = new ScheduleView();
			view.Initialize(presenter);

			Assert.Equal(new[] { Path.GetFileName(folder) }, Names(view));
			Assert.Equal("+", ((ShadowedTextLabel)Rows(view)[0].Children[0]).Text);
			Expand(loop, view, Path.GetFileName(folder));
			Assert.Equal(new[] { Path.GetFileName(folder), "a", "b.txt" }, Names(view));
			Expand(loop, view, "a");
			Assert.Equal(new[] { Path.GetFileName(folder), "a", "c.mp4", "d.mp3", "b.txt" }, Names(view));
			Assert.Equal((MediaKind.Video, 2), (Row(view, "c.mp4").Source.Kind, Row(view, "c.mp4").Source.Level));

			var card = (CardView)((LinearPanel)toolbar.SecondaryValue).Children.Single();
			Tap(loop, card, () => presenter.Opened != null);
			Assert.Equal("open", presenter.Opened);
			var command = (CommandItem)presenter.Model.Content.Items[0];
			command.IsEnabled = false;
			command.IsDirty = true;
			command.Caption = "dcdn.png";
			command.Text = "Open";
			view.ApplyItemChanges(new ChangeQueue<IDirtyState>(command));
			Assert.Equal((0.3f, "Open", false), (card.Children[1].View.Alpha, card.LabelText, command.IsDirty));
			view.Dispose();
		}

		[Fact]
		public void APageLoadsItsChildrenOnceCollapsesToItsRowAndAnEmptyPageLosesItsExpander()
		{
			var (context, loop) = Host();
			string folder = Folder("a/c.mp4", "e/", "b.txt");
			var view = Schedule(context, folder, 400, out var presenter);
			string top = Path.GetFileName(folder);
			Expand(loop, view, top);
			Expand(loop, view, "e");
			Assert.Equal(NodeState.Hidden, Row(view, "e").Children[0].State);
			Assert.Equal(NodeState.Visible, Row(view, "a").Children[0].State);

			File.WriteAllText(Path.Combine(folder, "late.txt"), "");
			Expand(loop, view, top);
			Assert.Equal(new[] { top }, Names(view));
			Assert.False(presenter.FindPage(folder).IsExpanded);
			Expand(loop, view, top);
			Assert.Equal(new[] { top, "a", "b.txt", "e" }, Names(view));
		}

		[Fact]
		public void ScrollingAddsARowAtTheEdgeAndASettledListKeepsTwoWholeRowsBeyondEach()
		{
			var (context, loop) = Host();
			string folder = Folder(Enumerable.Range(10, 30).Select(i => "f" + i + ".txt").ToArray());
			var view = Schedule(context, folder, 48 * 5, out _);
			Expand(loop, view, Path.GetFileName(folder));
			var list = List(view);
			// Four rows show (the list starts a row down); rows are added until 1.5 rows lie below them.
			Assert.Equal(new[] { Path.GetFileName(folder), "f10", "f11", "f12", "f13", "f14" }, Names(view).Select(Path.GetFileNameWithoutExtension));

			for (int step = 1; step <= 5; step++)
				list.ShiftBuffer(48 * step);
			Assert.Equal(("f19.txt", 11), (Names(view).Last(), Rows(view).Count));
			Run(loop, () => Rows(view).Count < 11, 3000);
			Assert.Equal(Enumerable.Range(12, 8).Select(i => "f" + i + ".txt"), Names(view));
			Assert.Equal(2 * 48.0, list.GetBufferTotal());

			list.ShiftBuffer(0);
			Assert.Equal(("f10.txt", 10, 2 * 48.0), (Names(view).First(), Rows(view).Count, list.GetBufferTotal()));
		}

		[Fact]
		public void ACaptionSelectsItsTimelineAndAPageIsSelectedWithAllItsChildrenButNotWhileBusy()
		{
			var (context, loop) = Host();
			string folder = Folder("a/c.txt", "a/d.txt", "b.txt");
			var view = Schedule(context, folder, 400, out var presenter);
			Expand(loop, view, Path.GetFileName(folder));
			Expand(loop, view, "a");
			var a = presenter.FindPage(Path.Combine(folder, "a"));

			Tap(loop, Row(view, "c.txt").Children[1], () => a.Children[0].IsSelected);
			Assert.False(a.IsSelected);
			Tap(loop, Row(view, "d.txt").Children[1], () => a.IsSelected);
			Assert.True(((ShadowedTextLabel)Row(view, "a").Children[1]).Emphasized);
			Assert.False(presenter.Model.Timelines[0].IsSelected);
			Tap(loop, Row(view, "a").Children[1], () => !a.IsSelected);
			Assert.False(a.Children[1].IsSelected);

			var selected = new List<object>();
			view.RowSelected += (s, e) => selected.Add(s);
			var caption = Row(view, "b.txt").Children[1];
			long t = Environment.TickCount64;
			Touch(caption, MotionEventActions.Down, t, t, 5, 5);
			Touch(caption, MotionEventActions.Up, t, t + 30, 5, 5);
			Touch(caption, MotionEventActions.Down, t + 60, t + 60, 5, 5);
			Touch(caption, MotionEventActions.Up, t + 60, t + 90, 5, 5);
			Run(loop, () => selected.Count > 0, 1000);
			Assert.Same(Row(view, "b.txt").Source, selected.Single());
			presenter.Styles.Module = new PlaybackController();
			presenter.Styles.Module.Session.IsRunning = true;
			Touch(caption, MotionEventActions.Down, t + 500, t + 500, 5, 5);
			Touch(caption, MotionEventActions.Up, t + 500, t + 530, 5, 5);
			Touch(caption, MotionEventActions.Down, t + 560, t + 560, 5, 5);
			Touch(caption, MotionEventActions.Up, t + 560, t + 590, 5, 5);
			Run(loop, () => false, 300);
			Assert.Single(selected);
		}

		[Fact]
		public void RowsKeptOnARelayoutLeaveTheirTimelinesPathsAsTheyWere()
		{
			var (context, loop) = Host();
			string folder = Folder("a/c.txt", "a/d.txt", "b.txt");
			var view = Schedule(context, folder, 400, out var presenter);
			Expand(loop, view, Path.GetFileName(folder));
			Expand(loop, view, "a");
			var c = Row(view, "c.txt").Source;
			view.Relayout();
			view.Relayout();
			Assert.Equal(new[] { folder, Path.Combine(folder, "a") }, c.Path);
			Assert.Equal(new[] { Path.GetFileName(folder), "a", "c.txt", "d.txt", "b.txt" }, Names(view));
		}
	}
}
