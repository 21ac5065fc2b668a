using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;
using static DalraVel.Tests.WidgetCardTests;
using Size = DalraVel.Dimensions;

namespace DalraVel.Tests
{
	public class WidgetMenuTests
	{
		[Fact]
		public void AnAxisPaneLaysItsScrollLayerAlongTheAxisAndHandsOnGestures()
		{
			var (context, loop) = Host();
			var element = new ElementWrapper(new ElementSource { Id = "a", Kind = TimeInForce.Day, Bounds = new Bounds(0, 0, 200, 48) }, context);
			var pane = new SessionBinder();
			pane.Attach(element);
			var geometry = new Geometry();
			geometry.Frame.Bounds = new Bounds(10, 20, 0, 0) { Orientation = InputEvent.Horizontal };
			geometry.Axis.Bounds = new Bounds(0, 0, 200, 48);
			var wrapper = new GeometryWrapper(geometry, pane, context);
			var presenter = new DataPlotPresenter();
			presenter.Attach(wrapper);
			var frame = (ContainerFrame)presenter.SeriesObject;
			Assert.Equal((10.0, 20.0, 248.0, 48.0), (frame.X, frame.Y, frame.Width, frame.Height));
			var layer = (ScrollPanel)pane.PrimaryValue;
			Assert.Equal((48.0, 0.0, 200.0), (layer.X, layer.Y, layer.Width));
			Assert.Same(frame, pane.ItemValue);

			presenter.SetCurrentRange(30);
			Assert.Equal(30.0, presenter.GetCurrentRange());

			var display = (CardView)presenter.PaneObject;
			bool viewChanged = false;
			presenter.ViewChanged += (s, e) => viewChanged = true;
			Tap(loop, display, () => viewChanged);
			Assert.True(viewChanged);

			long t = Environment.TickCount64;
			Touch(display, MotionEventActions.Down, t, t, 10, 10);
			Touch(display, MotionEventActions.Move, t, t + 20, 30, 15);
			Touch(display, MotionEventActions.Up, t, t + 200, 30, 15);
			Assert.Same(display, wrapper.SelectedItem);
			Assert.Equal((30.0, 15.0), (wrapper.SelectedPosition.X, wrapper.SelectedPosition.Y));

			int parts = display.Children.Count;
			presenter.ApplyFlags();
			Assert.Equal(parts + 1, display.Children.Count);
			presenter.Dispose();
		}

		[Fact]
		public void CornerTilesAttachSnapToTheirCornerShowTheirCaptionAndArePressed()
		{
			var (context, loop) = Host();
			var frame = new ContainerFrame(context) { DebugName = "board" };
			var slot = new ResourceSlot(new ResourceSource { rphn = HandlePosition.TopRight, gdbp = true, Caption = "tile" }, context);
			var views = TrackBinder.Attach(new List<ResourceSlot> { slot }, frame);
			var tile = (ChartSeriesView)views.Single();
			var shown = (HybridViewBase)tile.Element;
			Assert.Same(shown, frame.Children.Single());
			Assert.Same(frame, tile.Parent);

			tile.ApplyPlacement(new Size(400, 300));
			Assert.Equal((360.0, 0.0, 40.0, 40.0), (shown.X, shown.Y, shown.Width, shown.Height));
			tile.Text = "one" + Environment.NewLine + "two";
			Assert.Equal(new[] { "one", "two" }, shown.Children.OfType<TextLabel>().Select(l => ((ShadowedTextLabel)l.Children[0]).Text));

			bool pressed = false;
			tile.Pressed += (s, e) => pressed = true;
			Tap(loop, shown, () => pressed);
			Assert.True(pressed);

			TrackBinder.Detach(new List<ResourceSlot> { slot }, frame, views);
			Assert.Empty(frame.Children);
			Assert.Empty(views);
		}
	}
}
