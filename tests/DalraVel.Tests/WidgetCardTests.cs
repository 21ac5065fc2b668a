using System;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;

namespace DalraVel.Tests
{
	public class WidgetCardTests
	{
		static int Fill(BorderedFrame frame)
		{
			return ((GradientDrawable)frame.Frame.GetChildAt(0).Background).Color;
		}

		public static void Tap(AndroidHost.UiLoop loop, HybridViewBase view, Func<bool> until, int ms = 2000)
		{
			long t = Environment.TickCount64;
			Touch(view, MotionEventActions.Down, t, t, 5, 5);
			Touch(view, MotionEventActions.Up, t, t + 50, 5, 5);
			Run(loop, until, ms);
		}

		[Fact]
		public void J1_05_CardView_ShowsImageCaptionBadgesChipRankHighlightAndSpinnerAndIsTapped()
		{
			var (context, loop) = Host();
			var card = new CardView("dcdn.png", "Hi", HandleKind.Large, false, context) { DebugName = "c" };
			card.BuildLayers();
			Assert.Equal((96.0, 96.0, 5), (card.Width, card.Height, card.Children.Count));
			var frame = (BorderedFrame)card.Children[0];
			var label = (ShadowedTextLabel)card.Children[3];
			Assert.Equal(("Hi", "dcdn"), (label.Text, ((ShadowedTextLabel)card.Children[4]).Text));
			Assert.Equal((int)Color.Argb(255, 64, 64, 64), Fill(frame));

			card.SetTopBadge(HandleStyle.Playing);
			card.SetChipVisible(true);
			ContentLoaders.Settings.ShowRanks = true;
			card.rank = ItemState.First;
			card.UpdateRankBadge();
			Assert.Equal(8, card.Children.Count);
			card.SetTopBadge(HandleStyle.None);
			card.SetChipVisible(false);
			Assert.Equal(6, card.Children.Count);

			card.PositionHighlight(new Bounds(10, 10, 20, 20), new Bounds(0, 0, 200, 100), NodeState.Normal, true);
			var highlight = (BorderedFrame)card.Children[2];
			Assert.Equal((4.8, 28.8, 9.0, NodeState.Visible), (Math.Round(highlight.X, 1), Math.Round(highlight.Y, 1), Math.Round(highlight.Width, 1), highlight.State));

			card.OnAttach(new Effect { Fill = new PointSpec { Color = new Brush2(200, 0, 0) }, Weight = 1 }, false);
			Assert.Equal((int)Color.Argb(255, 200, 0, 0), Fill(frame));
			Assert.Equal((int)Color.Argb(255, 255, 255, 255), label.Views().Last().CurrentTextColor);
			card.ApplyState(true, false, true, false, "");
			Assert.Equal(0.3f, card.Children[1].View.Alpha);

			int taps = 0;
			card.SingleTapped += (s, e) => taps++;
			Tap(loop, card, () => taps == 1);
			card.Select();
			Assert.IsType<BusyIndicator>(card.Children.Last());
			Tap(loop, card, () => taps == 2);
			Assert.Equal(1, taps);
			card.Deselect();
			Tap(loop, card, () => taps == 2);
			Assert.Equal(2, taps);
			card.Dispose();
		}

		[Fact]
		public void ASelectedFolderTakesTheAccentAndTheZeroLabelShowsNothing()
		{
			var (context, _) = Host();
			var card = new CardView("dcdn.png", "0", false, true, NodeState.Normal, false, HandleStyle.None, HandleKind.Folder, false, false, context) { DebugName = "f" };
			card.BuildLayers();
			Assert.Equal("", card.LabelText);
			var shade = Brush2.Shades(ContentLoaders.Theme.AccentColor)[0];
			Assert.Equal((int)Color.Argb(255, shade.r, shade.g, shade.b), Fill((BorderedFrame)card.Children[0]));
			Assert.Equal(48.0, card.Width);
		}
	}

	static class LabelViews
	{
		public static Android.Widget.TextView[] Views(this ShadowedTextLabel label)
		{
			return Enumerable.Range(0, label.Container2.ChildCount).Select(i => (Android.Widget.TextView)label.Container2.GetChildAt(i)).ToArray();
		}
	}
}
