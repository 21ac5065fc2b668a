using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;

namespace DalraVel.Tests
{
	public class WidgetPanelTests
	{
		[Fact]
		public void J1_02_FramesAndPanels_DrawFillStrokeCornersHostChildrenAndSpin()
		{
			var (context, _) = Host();
			var bordered = new BorderedFrame(context) { DebugName = "b" };
			bordered.SetFillColor(NamedColor.Red);
			bordered.SetStrokeWidth(2);
			bordered.SetStrokeColor(NamedColor.Blue);
			bordered.SetCornerRadius(10, 20);
			bordered.SetSize(100, 50);
			View fill = bordered.Frame.GetChildAt(0);
			var drawable = (GradientDrawable)fill.Background;
			Assert.Equal((int)Color.Argb(255, 255, 0, 0), drawable.Color);
			Assert.Equal((2, (int)Color.Argb(255, 0, 0, 255), 15f), (drawable.StrokeWidth, drawable.StrokeColor, drawable.CornerRadius));
			Assert.Equal((100, 50), (fill.LayoutParameters.Width, fill.LayoutParameters.Height));

			var single = new BorderedFrame2(context) { DebugName = "s" };
			var first = new ContainerFrame(context) { DebugName = "1" };
			var second = new ContainerFrame(context) { DebugName = "2" };
			single.AddChild(first);
			single.AddChild(second);
			Assert.Equal(new HybridViewBase[] { second }, single.Children);
			Assert.Null(first.Parent);
			Assert.Same(second.View, single.Container.GetChildAt(1));
			single.RemoveChild();
			Assert.Equal(1, single.Container.ChildCount);

			var stack = new LinearPanel2(context) { DebugName = "l2" };
			stack.AddChild(first);
			Assert.Equal((Orientation.Vertical, 1), (stack.Layout.Orientation, stack.Layout.ChildCount));

			var busy = new BusyIndicator(context) { DebugName = "busy" };
			busy.SetTint(new Brush2(0, 128, 0));
			var filter = (PorterDuffColorFilter)busy.Spinner.IndeterminateDrawable.ColorFilter;
			Assert.Equal(((int)Color.Argb(255, 0, 128, 0), PorterDuff.Mode.Multiply), ((int)filter.Color, filter.Mode));
			busy.IsVisible = false;
			Assert.Equal(ViewStates.Invisible, busy.Spinner.Visibility);
		}

		[Fact]
		public void LinearPanelContentSizeCountsOnlyVisibleChildren()
		{
			var (context, _) = Host();
			var panel = new LinearPanel(context) { DebugName = "p" };
			panel.Orientation = InputEvent.Horizontal;
			Assert.Equal((Orientation.Horizontal, InputEvent.Horizontal), (panel.Container.Orientation, panel.Orientation));
			var sizes = new[] { 40, 60, 30 };
			var children = new List<ContainerFrame>();
			foreach (int width in sizes)
			{
				var child = new ContainerFrame(context) { DebugName = "c" + width };
				child.SetSize(width, 10);
				panel.AddChild(child);
				children.Add(child);
			}
			children[2].State = NodeState.Hidden;
			panel.ArrangeChildren(InputEvent.Horizontal, 0, 30);
			Assert.Equal((100.0, 30.0), (panel.Width, panel.Height));
			panel.ArrangeChildren(InputEvent.Vertical, 80, 0);
			Assert.Equal((80.0, 20.0), (panel.Width, panel.Height));

			panel.MoveChild(children[0], 1);
			Assert.Equal(new HybridViewBase[] { children[1], children[0], children[2] }, panel.Children);
			Assert.Same(children[0].View, panel.Container.GetChildAt(1));
			panel.ClearChildren();
			Assert.Empty(panel.Children);
		}

		[Fact]
		public void ScrollPanelReportsMovementAtOnceAndSettlesTwoSecondsLater()
		{
			var (context, loop) = Host();
			var scroll = new ScrollPanel(context) { DebugName = "s" };
			var content = new LinearPanel(context) { DebugName = "c" };
			scroll.SetContent(content);
			var states = new List<bool>();
			scroll.ScrollStateChanged += (s, e) => states.Add(e.IsStopped);
			scroll.ScrollToY(50);
			scroll.ScrollToX(20);
			Assert.Equal((50.0, 20.0), (scroll.GetScrollY(), scroll.GetScrollX()));
			Assert.Equal(new[] { false, false }, states);
			Run(loop, () => states.Count == 3, 1500);
			Assert.Equal(2, states.Count);
			Run(loop, () => states.Count == 3, 2000);
			Assert.Equal(new[] { false, false, true }, states);
			var next = new LinearPanel(context) { DebugName = "d" };
			scroll.SetContent(next);
			var scroller = (Android.Views.ViewGroup)scroll.OuterScroll.GetChildAt(0);
			Assert.Equal((1, next.View), (scroller.ChildCount, scroller.GetChildAt(0)));

			// Content must be taken out before the panel is disposed.
			Assert.ThrowsAny<System.Exception>(() => scroll.Dispose());
		}
	}
}
