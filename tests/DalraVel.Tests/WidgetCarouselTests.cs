using System;
using System.Collections.Generic;
using Android.Views;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;

namespace DalraVel.Tests
{
	public class WidgetCarouselTests
	{
		static SlidePanel Panel(object context, string name)
		{
			var panel = new SlidePanel(context);
			panel.Content = new ContainerFrame(context) { DebugName = name };
			panel.SetSize(300, 200);
			return panel;
		}

		static (SlideCarousel carousel, SlidePanel left, SlidePanel center, SlidePanel right) Carousel(object context)
		{
			var carousel = new SlideCarousel(context) { DebugName = "k", Axis = Orientation2.Horizontal, Transition = TransitionStyle.Push };
			carousel.SetSize(300, 200);
			SlidePanel left = Panel(context, "l"), center = Panel(context, "c"), right = Panel(context, "r");
			carousel.SetPanels(left, center, right);
			return (carousel, left, center, right);
		}

		static void Drag(HybridViewBase view, float dx)
		{
			long t = Environment.TickCount64;
			Touch(view, MotionEventActions.Down, t, t, 100, 100);
			Touch(view, MotionEventActions.Move, t, t + 20, 100 + dx, 100);
			Touch(view, MotionEventActions.Up, t, t + 200, 100 + dx, 100);
		}

		[Fact]
		public void J1_07_Carousel_DragPastHalfwaySlidesToTheNeighbourAndCompletes()
		{
			var (context, loop) = Host();
			var (carousel, left, center, right) = Carousel(context);
			Assert.Equal(new HybridViewBase[] { left, center, right }, carousel.Children);
			Assert.Equal(1, carousel.ActiveIndex);
			Assert.Equal((NodeState.Hidden, NodeState.Visible, NodeState.Hidden), (left.State, center.State, right.State));

			var done = new List<Direction>();
			var progress = new List<double>();
			carousel.SlideCompleted += (s, e) => done.Add(e.Direction);
			carousel.ProgressChanged += (s, e) => progress.Add(e.Progress);
			Drag(carousel, 50);
			Assert.Equal(175.0 / 300, progress[0], 6);
			Assert.Equal((175.0, NodeState.Visible), (Math.Round(center.X), left.State));
			Run(loop, () => done.Count == 1, 3000);
			Assert.Equal(new[] { Direction.Left }, done);
			Assert.Equal(1.0, System.Linq.Enumerable.Max(progress), 6);
			Assert.True(progress.Count > 5);

			Assert.True(carousel.ShiftToNext());
			Assert.Same(right, carousel.CenterPanel);
			carousel.Dispose();
		}

		[Fact]
		public void ASlotsNewPanelTakesTheOldOnesPlaceInTheCarousel()
		{
			var (context, loop) = Host();
			var (carousel, left, center, right) = Carousel(context);
			var replacement = Panel(context, "n");
			carousel.SetPanel(Slot.Center, replacement);
			Assert.Equal(new HybridViewBase[] { left, replacement, right }, carousel.Children);
			Assert.Same(replacement, carousel.CenterPanel);
		}

		[Fact]
		public void ADragShortOfHalfwaySettlesBackWithoutMoving()
		{
			var (context, loop) = Host();
			var (carousel, left, center, right) = Carousel(context);
			var done = new List<Direction>();
			carousel.SlideCompleted += (s, e) => done.Add(e.Direction);
			Drag(carousel, -40);
			Assert.Equal(new[] { Direction.None }, done);
			Assert.Equal((NodeState.Hidden, 0.0), (right.State, center.X));

			var lone = new SlideCarousel(context) { DebugName = "one" };
			lone.SetSize(300, 200);
			lone.SetPanels(null, Panel(context, "c"), null);
			bool reset = false;
			lone.PanelsReset += (s, e) => reset = true;
			Drag(lone, 60);
			Assert.True(reset);
		}
	}
}
