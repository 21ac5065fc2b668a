using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;
using static DalraVel.Tests.WidgetCardTests;

namespace DalraVel.Tests
{
	public class WidgetListTests
	{
		sealed class Rows : IChartView
		{
			public List<string> Seen = new List<string>();
			public void AddShape(IShape shape) { Seen.Add("+" + ((HybridViewBase)shape).DebugName); }
			public void RemoveShape(IShape shape) { Seen.Add("-" + ((HybridViewBase)shape).DebugName); }
		}

		static FileView Row(object context, string path)
		{
			var row = new FileView(new FileItem { Path = path, Name = "n" + path.Length }, new FileContext { MinimumWidth = 200 }, context) { DebugName = "r" };
			row.Initialize();
			return row;
		}

		[Fact]
		public void J1_11_Lists_RowsOfTheVirtualListReachTheirOwnerPageOnScrollAndRenameInline()
		{
			var (context, loop) = Host();
			var owner = new Rows();
			var list = new ElementCollection(context, owner);
			list.SetBufferRange(0, 0, 200, 96);
			for (int i = 0; i < 6; i++)
				list.AddItem(Row(context, "/docs/file" + i + ".txt"));
			list.FlushBuffer();
			Assert.Equal(6, list.Items.Count);
			Assert.Equal("+hgfn:/docs/file0.txt", owner.Seen[0]);
			var first = (FileView)list.FirstItem;
			Assert.Equal(("/docs", "file0.txt"), (((ShadowedTextLabel)first.Children[1]).Text, ((ShadowedTextLabel)first.Children[2]).Text));
			Assert.Equal((48.0, 200.0), (first.Height, first.Width));

			bool lower = false, upper = false;
			list.LowerThresholdReached += (s, e) => lower = true;
			list.UpperThresholdReached += (s, e) => upper = true;
			list.ShiftBuffer(150);
			Assert.Equal((true, false), (lower, upper));
			list.ShiftBuffer(10);
			Assert.True(upper);

			string renamed = null;
			first.PathChanged += (s, e) => renamed = e.Text;
			long t = Environment.TickCount64;
			Touch(first, MotionEventActions.Down, t, t, 5, 5);
			Run(loop, () => first.Children.Count == 8, 2000);
			Touch(first, MotionEventActions.Up, t, Environment.TickCount64, 5, 5);
			var editor = first.Children.OfType<TextInputField>().Single();
			Assert.Equal("n15", editor.Text);
			editor.Text = "report";
			var confirm = (CardView)first.Children[6];
			Tap(loop, confirm, () => renamed != null);
			Assert.Equal(("report", "report", 5), (renamed, first.Item.Name, first.Children.Count));

			var clip = new TimelineClipView("t", new NodeInfo { Id = "1", Number = 7, Start = TimeSpan.FromSeconds(61.5), End = TimeSpan.FromSeconds(63), Text = "Hello" }, new ViewOptions { Mode = LayoutMode.List, Host = new DebugItem { Viewport = new Bounds(0, 0, 400, 300) } }, context) { DebugName = "c" };
			clip.BuildTracks();
			var labels = ((ContainerFrame)clip.Children[0]).Children.Cast<ShadowedTextLabel>().Select(l => l.Text).ToArray();
			Assert.Equal(new[] { "7", "0:1:01.500 - 0:1:03.000", "Hello" }, labels);
		}

		[Fact]
		public void CancellingARenameKeepsTheNameAndASettledListTrimsRowsFarOutOfView()
		{
			var (context, loop) = Host();
			var owner = new Rows();
			var list = new ElementCollection(context, owner);
			list.SetBufferRange(0, 0, 200, 96);
			for (int i = 0; i < 10; i++)
				list.AddItem(Row(context, "/f" + i));
			var row = (FileView)list.Items[0];
			bool merged = false;
			row.Merged += (s, e) => merged = true;
			long t = Environment.TickCount64;
			Touch(row, MotionEventActions.Down, t, t, 5, 5);
			Run(loop, () => row.Children.Count == 8, 2000);
			Touch(row, MotionEventActions.Up, t, Environment.TickCount64, 5, 5);
			Tap(loop, (CardView)row.Children[5], () => merged);
			Assert.Equal(("n3", 5), (row.Item.Name, row.Children.Count));

			list.ShiftBuffer(48 * 5);
			Run(loop, () => list.Items.Count < 10, 3000);
			Assert.Equal(new[] { "/f3", "/f4", "/f5", "/f6", "/f7", "/f8" }, list.Items.Select(r => ((FileItem)((FileView)r).Item).Path));
			Assert.Contains("-hgfn:/f9", owner.Seen);
		}

		static ChartView Clips(object context, LayoutMode mode, out NodeSource nodes)
		{
			nodes = new NodeSource();
			nodes.AddRange(Enumerable.Range(1, 8).Select(i => new NodeInfo { Id = "c" + i, Number = i, Start = TimeSpan.FromSeconds(i * 10), End = TimeSpan.FromSeconds(i * 10 + 5), Text = "clip " + i, IsAnchor = true }));
			var options = new ViewOptions { Mode = mode, Host = new DebugItem { Viewport = new Bounds(0, 0, 300, 200) } };
			options.Frame.Bounds = new Bounds(0, 0, 300, 200);
			var view = new ChartView("v", context) { DebugName = "v", Nodes = nodes, Options = options };
			view.Initialize();
			return view;
		}

		[Fact]
		public void AClipListShowsTheSelectedClipAndFillsOnFromIt()
		{
			var (context, _) = Host();
			var single = Clips(context, LayoutMode.Single, out var nodes);
			single.SelectNode(nodes.Items["c3"]);
			Assert.Equal(new[] { "3" }, FirstTexts(single));

			var list = Clips(context, LayoutMode.List, out nodes);
			list.RefreshAll();
			list.SelectNode(nodes.Items["c3"]);
			Assert.Equal(new[] { "3", "4", "5", "6", "7" }, FirstTexts(list));
		}

		static string FirstText(Android.Views.View view)
		{
			if (view is Android.Widget.TextView text)
				return text.Text;
			var group = view as ViewGroup;
			for (int i = 0; group != null && i < group.ChildCount; i++)
			{
				string found = FirstText(group.GetChildAt(i));
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>The number shown by each clip row of the list, in order.</summary>
		static string[] FirstTexts(ChartView view)
		{
			var scroll = view.Children.OfType<ScrollPanel>().Single();
			var rows = (ViewGroup)((ViewGroup)((ViewGroup)scroll.View).GetChildAt(0)).GetChildAt(0);
			return Enumerable.Range(0, rows.ChildCount).Select(i => FirstText(rows.GetChildAt(i))).ToArray();
		}
	}
}
