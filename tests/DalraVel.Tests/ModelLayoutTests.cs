using System.Collections.Generic;
using System.IO;
using Xunit;

namespace DalraVel.Tests
{
	public class ModelLayoutTests
	{
		public ModelLayoutTests()
		{
			SessionState.UnitSize = 10;
			SessionState.IsActive = false;
		}

		static (double, double, double, double) Box(LayoutFrame f) { return (f.Position.Width, f.Position.Height, f.Size.X, f.Size.Y); }

		[Fact]
		public void J3_10_LayoutNodeArrangesItsFrameCellsAndChildren()
		{
			var tree = new NodeTree
			{
				HasBorder = true,
				Cells = new List<LayoutOptions> { new LayoutOptions { Mode = SyncKind.Failure } },
				Children = new List<BaseNode> { new BaseNode { Descriptor = new LayoutFrame(0.5, 0, 0.5, 1) } }
			};
			tree.ArrangeIn(new Coordinates(100, 100));
			Assert.Equal((10.0, 10.0, 80.0, 90.0), Box(tree.Layout));
			Assert.Equal((70.0, 80.0, 10.0, 10.0), Box(tree.Cells[0].Rect));
			Assert.Equal((40.0, 10.0, 30.0, 70.0), Box(tree.Children[0].Reference));
			tree.ToggleExpanded();
			Assert.Equal((0.0, 0.0, 100.0, 100.0), Box(tree.Layout));
			var frame = new LayoutFrame(5, 6, 20, 30);
			frame.ToggleExpanded(new Coordinates(100, 200));
			Assert.Equal((0.0, 0.0, 100.0, 200.0, true), (frame.Position.Width, frame.Position.Height, frame.Size.X, frame.Size.Y, frame.IsExpanded));
			frame.ToggleExpanded(new Coordinates(100, 200));
			Assert.Equal((5.0, 6.0, 20.0, 30.0), Box(frame));
		}

		[Fact]
		public void DockedPanelStaysInsideItsBoundsAndIsPlacedOnce()
		{
			var controller = new Controller();
			controller.Frame.Selected = new LayoutFrame(0, 0, 300, 200);
			var panel = new PanelLayout(controller, new Coordinates(45, 100));
			Assert.Equal((50.0, 10.0, 50.0, 10.0), (panel.Size.X, panel.Size.Y, panel.State.Selected.Size.X, panel.State.Selected.Size.Y));
			panel.ClampToBounds();
			Assert.Equal((35.0, 45.0), (panel.Partner.Reference.Size.X, panel.State.Selected.Size.X));
			panel.SetOrientation(ChannelKind.Code2);
			panel.UpdatePartner();
			Assert.Equal((10.0, 10.0, 0.0), (panel.Size.X, panel.Size.Y, panel.Partner.Reference.Size.Y));
			panel.Restore(new LayoutFrame(20, 30, 1, 1), new Coordinates(400, 300));
			panel.Restore(new LayoutFrame(90, 90, 1, 1), new Coordinates(1, 1));
			Assert.Equal((30.0, 40.0, 400.0), (panel.State.Selected.Position.Width, panel.State.Selected.Position.Height, panel.State.Current.X));
		}

		[Fact]
		public void HelpersWalkNeighboursCountAndChooseOptions()
		{
			NeighborWalker.Reset();
			NeighborWalker.Origin = new Dimensions(50, 50);
			NeighborWalker.Advance();
			NeighborWalker.Advance();
			Assert.Equal((40.0, 60.0), (NeighborWalker.NextPosition.Width, NeighborWalker.NextPosition.Height));
			for (int step = 0; step < 7; step++) NeighborWalker.Advance();
			Assert.Equal(0, NeighborWalker.StepIndex);
			var tally = new TallyCounter();
			tally.Increment("a");
			tally.Increment("a");
			tally.Decrement("b");
			tally.Increment("c");
			tally.Decrement("c");
			Assert.Equal("a:2;b:-1;", tally.ToReport());
			var group = new RadioGroup { Options = new List<RadioOption> { new RadioOption(4, null), new RadioOption(5, "five") } };
			Assert.Equal((0, 4), (group.SelectedIndex, group.SelectedIndex));
			group.SelectByKey("missing");
			Assert.True(group.Options[0].Selected);
			group.SelectByKey(group.Options[1].Key);
			Assert.Equal((false, 5, "5"), (group.IsSelected(group.Options[0].Key), group.SelectedIndex, group.Options[0].DisplayText));
			var widget = new WidgetState(StatusCode.Code48);
			Assert.Equal((TypeKind.Code3, false), (widget.Shape, widget.IsDirty));
			widget.SetActive(true);
			widget.Level = 2;
			Assert.True(widget.IsDirty && widget.LevelChanged && widget.FillChanged);
		}

		[Fact]
		public void PathHelpersResolveTreePathsAndNumberNames()
		{
			Assert.Equal(("a" + Path.DirectorySeparatorChar + "b", "c.srt", "c", ".srt"), (PathHelpers.GetDirectory("a\\b\\c.srt"), PathHelpers.GetFileName("a\\b\\c.srt"),
				PathHelpers.GetFileNameWithoutExtension("a\\b\\c.srt"), PathHelpers.GetExtension("a\\b\\c.srt")));
			Assert.Equal("clip (2).mp4", PathHelpers.GetNumberedFileName("clip.mp4", 2));
			Assert.Equal("a_b", PathHelpers.SanitizeFileName("a/b"));
		}
	}
}
