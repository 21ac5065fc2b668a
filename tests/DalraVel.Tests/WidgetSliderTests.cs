using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;

namespace DalraVel.Tests
{
	public class WidgetSliderTests
	{
		static RangeSlider Slider(object context, FlipMode format)
		{
			var slider = new RangeSlider(new ArcOptions { Orientation = InputEvent.agHorizontal, Minimum = 0, Maximum = 100, Value = 50, bfrn = true, Mode = format }, context) { DebugName = "s" };
			slider.InitializeParts();
			slider.UpdateLayout();
			return slider;
		}

		static void Drag(HybridViewBase view, float dx, float dy)
		{
			long t = Environment.TickCount64;
			Touch(view, MotionEventActions.Down, t, t, 50, 50);
			Touch(view, MotionEventActions.Move, t, t + 20, 50 + dx, 50 + dy);
			Touch(view, MotionEventActions.Up, t, t + 200, 50 + dx, 50 + dy);
		}

		static string Shown(HybridViewBase view)
		{
			return view.Children.SelectMany(c => new[] { c }.Concat(c.Children)).OfType<ShadowedTextLabel>().Select(l => l.Text).FirstOrDefault(t => !string.IsNullOrEmpty(t));
		}

		[Fact]
		public void J1_06_Sliders_DragSetsAClampedFormattedValueAndChipsFitTheirText()
		{
			var (context, _) = Host();
			var slider = Slider(context, FlipMode.agTxtPercentage);
			var track = slider.Children.Single(c => c.DebugName == "phbn");
			var values = new List<double>();
			slider.ValueChanged += (s, e) => values.Add(e.Value);
			Drag(track, 20, 0);
			Assert.Single(values);
			Assert.Equal(60.0, values[0], 6);
			Assert.Equal("60.00 %", Shown(slider));
			Drag(track, 1000, 0);
			Assert.Equal(100.0, values.Last());
			Drag(track, 10, 0);
			Assert.Equal(2, values.Count);

			var chip = new SingleSlider(new SliderSetting { lbmm = "Hello", Kind = ItemKind2.agLeftToRight }, context) { DebugName = "c" };
			chip.BuildParts();
			Assert.Equal("Hello", chip.DisplayText);
			double width = chip.Width, height = chip.Height;
			Assert.Equal((63.0, 40.0), (width, height));
			chip.SetOrientation(InputEvent.Vertical);
			Assert.Equal((height, width), (chip.Width, chip.Height));
		}

		[Fact]
		public void AVerticalChipTurnsItsMarker()
		{
			var (context, _) = Host();
			var chip = new SingleSlider(new SliderSetting { lbmm = "Hello", Kind = ItemKind2.agLeftToRight, cgbp = true }, context) { DebugName = "c" };
			chip.BuildParts();
			var marker = (ImageCell)chip.Children.Single(c => c.DebugName == "fcgn");
			Assert.Equal(0f, marker.Image.Rotation);
			chip.SetOrientation(InputEvent.agVertical);
			Assert.Equal(90f, marker.Image.Rotation);
		}

		[Fact]
		public void ValuesAreWrittenInTheirFormatAndAFarFingerMovesTheBoundaryFiner()
		{
			var (context, _) = Host();
			var time = Slider(context, FlipMode.agTxtTime);
			time.MinimumValue = 0;
			time.MaximumValue = 7200000;
			time.Value = 3723000;
			time.UpdateLayout();
			var track = time.Children.Single(c => c.DebugName == "phbn");
			double fine = 0;
			time.ValueChanged += (s, e) => fine = e.Value;
			Drag(track, 64, 3 * ContentLoaders.bcf);
			Assert.Equal(TimeSpan.FromMilliseconds(fine).ToString("hh\\:mm\\:ss"), Shown(time));
			Assert.Equal(7200000 * (103 + 64 / 32) / 200.0, fine, 0);
		}
	}
}
