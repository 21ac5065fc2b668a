using System.Linq;
using System.Threading;
using Android.Widget;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;

namespace DalraVel.Tests
{
	public class WidgetTextTests
	{
		static TextView[] Views(ShadowedTextLabel label)
		{
			return Enumerable.Range(0, label.Container2.ChildCount).Select(i => (TextView)label.Container2.GetChildAt(i)).ToArray();
		}

		[Fact]
		public void J1_04_Text_ShadowedLabelsMeasureAndEditableText()
		{
			var (context, _) = Host();
			var label = new ContentHost(context) { DebugName = "t" };
			label.Text = "Hi";
			label.SetTextSize(20);
			label.SetFontAsset(ViewUtils.GetFontList()[4]);
			label.ShadowEnabled = true;
			label.SetShadow(new Brush2(0, 0, 0), 0.5);
			label.SetSize(100, 30);
			var views = Views(label);
			Assert.Equal(5, views.Length);
			Assert.All(views, v => Assert.Equal(("Hi", 20f, "Fonts/Roboto-Regular.ttf"), (v.Text, v.TextSize, v.Typeface.AssetPath)));
			var main = views[4];
			Assert.Equal((1f, 1f, 98, 28), (main.GetX(), main.GetY(), main.LayoutParameters.Width, main.LayoutParameters.Height));
			Assert.Equal((0f, 0f), (views[3].GetX(), views[3].GetY()));
			Assert.Equal(127, views[0].CurrentTextColor >> 24 & 0xFF);

			var measured = label.MeasureText("Hello", double.MaxValue, double.MaxValue);
			Assert.Equal((50.0, 24.0), (measured.Width, measured.Height));

			var sized = new TextLabel(context) { DebugName = "tl" };
			sized.FontSize = 20;
			sized.Text = "Hello";
			Assert.Equal((50.0, 20.0), (sized.Width, sized.Height));

			var input = new TextInputField(context) { DebugName = "in" };
			input.Text = "typed";
			input.ReadOnly = true;
			input.Multiline = true;
			Assert.Equal(("typed", false, false), (input.Editor.Text, input.Editor.Enabled, input.Editor.IsSingleLine));
		}

		[Fact]
		public void TurningTheShadowOffLetsTheMainLabelFillTheFrame()
		{
			var (context, _) = Host();
			var label = new ShadowedTextLabel(context) { DebugName = "t" };
			label.SetSize(100, 30);
			label.ShadowEnabled = true;
			label.SetShadow(new Brush2(0, 0, 0), 1);
			label.ShadowEnabled = false;
			label.SetShadow(new Brush2(0, 0, 0), 1);
			var views = Views(label);
			Assert.Single(views);
			Assert.Equal((0f, 100), (views[0].GetX(), views[0].LayoutParameters.Width));
		}

		[Fact]
		public void MeasuringWrapsAtTheWidthAndTakesTheHeightAsExact()
		{
			var (context, _) = Host();
			var label = new ShadowedTextLabel(context) { DebugName = "t" };
			label.SetTextSize(10);
			var wrapped = label.MeasureText("aaaa bbbb", 30, double.MaxValue);
			Assert.Equal((20.0, 24.0), (wrapped.Width, wrapped.Height));
			var exact = label.MeasureText("aaaa", double.MaxValue, 40);
			Assert.Equal((20.0, 40.0), (exact.Width, exact.Height));
		}
	}

	public class WidgetTimerTests
	{
		[Fact]
		public void J1_16_TimerNotifier_TicksOnTheUiThreadUntilStopped()
		{
			var (_, loop) = Host();
			var timer = new TimerNotifier();
			int ticks = 0;
			Thread uiThread = null;
			timer.Ticked += (s, e) => { ticks++; uiThread = Thread.CurrentThread; };
			timer.Start(30);
			Assert.True(timer.IsRunning());
			Run(loop, () => ticks >= 3, 3000);
			Assert.True(ticks >= 3);
			Assert.Same(Thread.CurrentThread, uiThread);

			timer.Stop();
			Run(loop, () => false, 100);
			int stopped = ticks;
			timer.SetInterval(10);
			Run(loop, () => false, 200);
			Assert.Equal((stopped, false), (ticks, timer.IsRunning()));
			timer.Dispose();
		}

		[Fact]
		public void WithoutAUiLoopTicksAreDropped()
		{
			Android.App.Application.Install(new Android.App.Activity(), null);
			var timer = new TimerNotifier();
			int ticks = 0;
			timer.Ticked += (s, e) => ticks++;
			timer.Start(10);
			Thread.Sleep(200);
			timer.Dispose();
			Assert.Equal(0, ticks);
		}
	}
}
