using System;
using Xunit;

namespace DalraVel.Tests
{
	public class ModelColorTests
	{
		static (int, int, int) Rgb(RgbColor c) { return (c.Red, c.Green, c.Blue); }

		[Fact]
		public void J3_09_ColoursConvertTintAndFormHarmonies()
		{
			var orange = new RgbColor("FF8000");
			var hsv = new HsvColor(orange);
			Assert.Equal((30.0, 1.0, 1.0), (Math.Round(hsv.Hue), hsv.Saturation, hsv.Brightness));
			Assert.Equal((255, 128, 0), Rgb(new RgbColor(hsv)));
			Assert.Equal((135, 58, 58), Rgb(RgbColor.Tint(new RgbColor(100, 0, 0), 1)));
			Assert.Equal((0, 255, 246), Rgb(RgbColor.ComplementaryColor(new RgbColor(255, 0, 0))));
			Assert.Equal((255, 255, 255), Rgb(RgbColor.ComplementaryColor(new RgbColor(0, 0, 0))));
			Assert.Equal((0, 0, 255), Rgb(RgbColor.TriadicColors(new RgbColor(255, 0, 0))[1]));
			Assert.Equal(3, RgbColor.SquareColors(orange).Count);
			Assert.Equal((255, 255, 0), Rgb(ColorPalette.GetColor(LifeKind.Reset)));
			Assert.Equal("mbfn(255,255,0)", ColorPalette.ToRgbString(LifeKind.Reset));
			Assert.Equal("mbfn(255,255,255)", ColorPalette.ToRgbString(LifeKind.Created));
			Assert.NotSame(ColorPalette.GetColor(LifeKind.Reset), ColorPalette.GetColor(LifeKind.Reset));
			Assert.Same(SchemePalettes.GetScheme(StepKind.Third), SchemePalettes.GetScheme(StepKind.Third));
		}

		[Fact]
		public void HsvRejectsSaturationAndBrightnessOutsideZeroToOne()
		{
			Assert.Equal("qfqm:mndn", Assert.Throws<Exception>(() => new HsvColor(0, 1.5, 1)).Message);
			Assert.Equal("qfqm:qrhm", Assert.Throws<Exception>(() => new HsvColor(0, 1, -0.1)).Message);
			Assert.Equal(330, new HsvColor(-30, 0, 0).Hue);
			Assert.Equal((128, 128, 128), Rgb(new RgbColor(new HsvColor(new RgbColor(128, 128, 128)))));
		}

		[Fact]
		public void AnimationGoesOutToTheHarmonyAndBack()
		{
			var tween = new ColorTween();
			tween.Start(new RgbColor(255, 0, 0));
			Assert.Equal((255, 0, 0), Rgb(tween.GetColor(null)));
			RgbColor last = null;
			for (int step = 0; step < 95; step++) last = tween.GetColor(null);
			Assert.Equal((0, 255, 246), Rgb(tween.EndColor));
			Assert.True(last.Green > 230 && last.Red < 20);
			for (int step = 0; step < 95; step++) last = tween.GetColor(null);
			Assert.Equal(((255, 0, 0), ToggleKind.Off), (Rgb(last), tween.Phase));
			Assert.Equal((255, 127, 0), Rgb(tween.EndColor));
			var state = new ThemeState { Color = new RgbColor(255, 0, 0) };
			state.BeginAnimation();
			state.Animate(state);
			state.Animate(state);
			Assert.True(state.Color.Green > 0);
			var color = new RgbColor(255, 0, 0);
			color.StartAnimation();
			color.Animate(null);
			color.Animate(null);
			Assert.NotEqual((255, 0, 0), Rgb(color));
			color.Restore();
			Assert.Equal((255, 0, 0), Rgb(color));
		}
	}
}
