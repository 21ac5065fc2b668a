using Size = DalraVel.Dimensions;
using System;
using System.Collections.Generic;
using Android.Views;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;
using static DalraVel.Tests.WidgetCardTests;

namespace DalraVel.Tests
{
	public class WidgetScreenTests
	{
		static void Drag(HybridViewBase view, float x, float y, float dx, float dy)
		{
			long t = Environment.TickCount64;
			Touch(view, MotionEventActions.Down, t, t, x, y);
			Touch(view, MotionEventActions.Move, t, t + 20, x + dx, y + dy);
			Touch(view, MotionEventActions.Up, t, t + 200, x + dx, y + dy);
		}

		static SceneDescription Scene()
		{
			var scene = new SceneDescription();
			scene.Layout.Frame = new Bounds(10, 10, 50, 50);
			return scene;
		}

		[Fact]
		public void J1_08_Screens_SplashFinishesPickerAcceptsAndOverlayCardsClick()
		{
			var (context, loop) = Host();
			var splash = new SplashScreen(context, new Size(400, 300));
			bool finished = false;
			splash.Finished += (s, e) => finished = true;
			var logo = (ImageCell)splash.Stage.Children[0];
			Assert.Equal((136.0, 86.0, NodeState.Visible), (logo.X, logo.Y, logo.State));
			Run(loop, () => splash.State == SplashState.Waiting, 3000);
			Assert.Equal(NodeState.Hidden, logo.State);
			Tap(loop, splash.Stage, () => finished, 4000);
			Assert.True(finished);
			Assert.Empty(splash.Stage.Children);

			var scene = Scene();
			var picker = new PointPicker(context, new Size(300, 300), scene);
			var results = new List<string>();
			picker.Accepted += (s, e) => results.Add("accepted");
			picker.Rejected += (s, e) => results.Add("rejected");
			Drag(picker.Map, 20, 20, 100, 50);
			Assert.Equal((110.0, 60.0), (scene.Layout.Frame.Location.X, scene.Layout.Frame.Location.Y));
			Assert.Equal(new[] { "accepted" }, results);

			var overlay = new OverlayPanel(context);
			overlay.Build();
			overlay.Title = "T";
			overlay.IsCompact = true;
			overlay.Layout(new Bounds(0, 0, 400, 200));
			bool left = false;
			overlay.LeftClicked += (s, e) => left = true;
			var previous = (CardView)overlay.RootPanel.Children[0];
			Tap(loop, previous, () => left);
			Assert.True(left);
		}

		[Fact]
		public void ADropOutsideTheAreaRejectsThePoint()
		{
			var (context, loop) = Host();
			var scene = Scene();
			var picker = new PointPicker(context, new Size(100, 100), scene);
			var results = new List<string>();
			picker.Accepted += (s, e) => results.Add("accepted");
			picker.Rejected += (s, e) => results.Add("rejected");
			Drag(picker.Map, 20, 20, 80, 0);
			Assert.Equal(new[] { "rejected" }, results);

		}

		[Fact]
		public void ATapRejectsThePointAndLeavesTheElement()
		{
			var (context, loop) = Host();
			var scene = Scene();
			var picker = new PointPicker(context, new Size(300, 300), scene);
			var results = new List<string>();
			picker.Accepted += (s, e) => results.Add("accepted");
			picker.Rejected += (s, e) => results.Add("rejected");
			Tap(loop, picker.Map, () => results.Count > 0);
			Run(loop, () => false, 400);
			Assert.Equal(new[] { "rejected" }, results);
			Assert.Equal((10.0, 10.0), (scene.Layout.Frame.Location.X, scene.Layout.Frame.Location.Y));
		}

		[Fact]
		public void TheMarkerLocksOnADoubleTapAndDragsChangeTheOpacitiesWithinTheirRange()
		{
			var (context, loop) = Host();
			ContentLoaders.Settings.FrameOpacity = 1;
			ContentLoaders.Settings.ImageOpacity = 1;
			var location = new LocationView(context, new Size(400, 400));
			var marker = (ImageCell)location.Map.Children[0];
			Assert.Equal((176.0, 176.0), (marker.X, marker.Y));
			Drag(location.Map, 10, 10, 400, -4000);
			Assert.Equal((0.2, 1.0), (ContentLoaders.Settings.FrameOpacity, ContentLoaders.Settings.ImageOpacity));
			Assert.Equal(0.2f, location.Map.View.Alpha);

			long t = Environment.TickCount64;
			Touch(marker, MotionEventActions.Down, t, t, 5, 5);
			Touch(marker, MotionEventActions.Up, t, t + 40, 5, 5);
			Touch(marker, MotionEventActions.Down, t + 100, t + 100, 5, 5);
			Touch(marker, MotionEventActions.Up, t + 100, t + 140, 5, 5);
			bool finished = false;
			location.Finished += (s, e) => finished = true;
			Tap(loop, location.Map, () => finished, 600);
			Assert.False(finished);
			location.Dispose();
		}

		[Fact]
		public void HelpPagesFillTheirTagsFromTheTextTableAndHintsNeedText()
		{
			var (context, loop) = Host();
			SessionState.Texts = new ResourceStrings(SessionState.Context);
			var help = new HelpPanel2(context, new Size(400, 300));
			help.RenderHelp("<p>[[rqd:dbrn]] [[qbfp:qqmm]] [[hhcp:grgm]]</p>");
			var web = (Android.Webkit.WebView)((BrowserView)help.Host.Children[0]).Container.GetChildAt(0);
			Assert.Equal("<p><span class=\"button\">simple menu</span> <span class=\"gesture\">'tap'</span> <span class=\"hint\">'two empty concentric circles'</span></p>", web.Data);
			Assert.Equal((40 + 4, 400 - 80 - 8), (help.Host.X, help.Host.Width));

			var hints = new HelpPanel(context);
			hints.Build();
			hints.SetHelpTopic(HelpTopic.Guide);
			Assert.Equal(NodeState.Hidden, hints.Panel.State);
		}

		static IEnumerable<string> Texts(View view)
		{
			if (view is Android.Widget.TextView text) return new[] { text.Text };
			var texts = new List<string>();
			for (int i = 0; view is ViewGroup group && i < group.ChildCount; i++) texts.AddRange(Texts(group.GetChildAt(i)));
			return texts;
		}

		[Fact]
		public void TheStartOpensTheHintOverlayOnATopicTheTablesHoldAndTheGuideCardWithItsTitle()
		{
			var (code, _, activity) = StartTests.Start();
			Assert.Equal(0, code);
			var root = ((MainActivity)activity).Root;
			Assert.Equal(7, root.ChildCount);
			Assert.Equal(ViewStates.Visible, root.GetChildAt(0).Visibility);
			Assert.Contains(SessionState.Texts.Unescape("pqmm"), Texts(root.GetChildAt(0)));
			Assert.Equal((320, 160), (root.GetChildAt(1).LayoutParameters.Width, root.GetChildAt(1).LayoutParameters.Height));
			Assert.Contains(SessionState.Texts.Normalize("gdgm"), Texts(root.GetChildAt(1)));
		}
	}
}
