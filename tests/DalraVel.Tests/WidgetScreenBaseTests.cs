using System.Collections.Generic;
using System.Linq;
using Android.Graphics.Drawables;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;

namespace DalraVel.Tests
{
	public class WidgetScreenBaseTests
	{
		/// <summary>The scene screen as MainActivity makes it, on a 400 by 300 scene with its heads-up display.</summary>
		static (ScreenBase screen, SceneDescription scene, RenderWrapper wrapper, ContainerFrame group, AndroidHost.UiLoop loop) Screen(EffectKind kind = default)
		{
			var (context, loop) = Host();
			ContentLoaders.bfbp = false;
			ContentLoaders.hfqm.ldmn = true;
			var scene = new SceneDescription { frgm = kind };
			scene.Layout.Frame = new Bounds(0, 0, 400, 300);
			var wrapper = new RenderWrapper(new SceneRenderer(context), scene, null) { bcpn = new RenderWrapper.Part<Hud> { mpfm = new Hud(scene, context) } };
			ScreenBase screen = new SessionController();
			screen.Initialize(wrapper);
			return (screen, scene, wrapper, (ContainerFrame)screen.Group, loop);
		}

		static HybridViewBase Child(ContainerFrame group, string name)
		{
			return group.Children.SingleOrDefault(child => child.DebugName == name);
		}

		static RenderWrapper.Part<PageCachePanel> Panel(RenderWrapper wrapper)
		{
			var panel = new PageCachePanel();
			panel.Initialize(new SceneRenderer(wrapper.Renderer.Context));
			return new RenderWrapper.Part<PageCachePanel> { mpfm = panel };
		}

		static int Background(HybridViewBase view)
		{
			return ((ColorDrawable)((ContainerFrame)view).Container.Background).Color.ToArgb();
		}

		[Fact]
		public void J1_13_ScreenBase_SessionControllerShowsItsSceneHudCountdownAndPanels()
		{
			var (screen, scene, wrapper, group, loop) = Screen();
			var hud = wrapper.bcpn.mpfm.mpfm;
			Assert.Equal(new[] { "hud", "mdfm", "rb" }, group.Children.Select(child => child.DebugName).OrderBy(name => name));
			Assert.Equal((400.0, 300.0), (group.Width, group.Height));
			var board = Child(group, "mdfm");
			Assert.Equal((180.0, 130.0, 40.0), (board.X, board.Y, board.Width));
			Assert.Equal(NodeState.Visible, hud.State);
			Run(loop, () => hud.State == NodeState.Hidden, 2000);
			Assert.Equal(NodeState.Hidden, hud.State);

			scene.prg = true;
			scene.gbg = 1;
			scene.crdp = new Bounds(10, 20, 0, 200);
			screen.StartProgress(false);
			Run(loop, () => scene.hrg > 0.1, 2000);
			Assert.Equal(10.0, Child(group, "gp").X);

			wrapper.bmgp = Panel(wrapper);
			screen.AttachLeftPanel();
			Assert.Contains(wrapper.bmgp.mpfm.Container, group.Children);
			screen.DetachLeftPanel();
			Assert.DoesNotContain(wrapper.bmgp.mpfm.Container, group.Children);
			screen.Dispose();
			Assert.Empty(group.Children);
		}

		[Fact]
		public void J1_13_ScreenBase_TheAppsSceneScreenHasItsPagePanelsWithTheirPanesTheAxisPaneAndTheCornerTiles()
		{
			ContentLoaders.Sources = new SourceList();
			ContentLoaders.Sources.Items.Add(new SourceItem { Id = "main", Title = "dcdn.png", IsMain = true });
			var app = ScreenApp.Start();
			var parts = app.Scene;
			var group = (ContainerFrame)app.Screen.Group;
			var left = (ContainerFrame)parts.bmgp.mpfm.Container;
			var right = (ContainerFrame)parts.mppn.mpfm.Container;
			Assert.Same(parts.bmgp, parts.cbrn);
			Assert.Equal((0.0, 320.0, 144.0, 96.0), (left.X, right.X, left.Height, right.Height));
			Assert.Equal((6, 7), (left.ZIndex, right.ZIndex));
			Assert.Contains(left, group.Children);
			Assert.Contains(right, group.Children);
			// Each panel's panes, in rows: the toolbar and the debug and live panels on the left, the sources and transfers on the right.
			var leftPanes = left.Children.OfType<ScrollPanel>().ToList();
			var rightPanes = right.Children.OfType<ScrollPanel>().ToList();
			Assert.Equal(new[] { "nlfm:", "PanelBase.View", "PanelBase.View" }, leftPanes.Select(pane => pane.DebugName));
			Assert.Equal(new[] { 0.0, 48.0, 96.0 }, leftPanes.Select(pane => pane.Y));
			Assert.Equal(new[] { "PanelBase.View", "PanelBase.View" }, rightPanes.Select(pane => pane.DebugName));
			var sourceCards = (Android.Views.ViewGroup)((Android.Views.ViewGroup)((Android.Views.ViewGroup)rightPanes[0].View).GetChildAt(0)).GetChildAt(0);
			Assert.Equal(1, sourceCards.ChildCount);
			// The replay's axis pane beside the scene, its axis at the geometry's default length; a tile in each corner of the scene.
			var axis = (ContainerFrame)app.Screen.ReplayHandle;
			Assert.Contains(axis.View, Enumerable.Range(0, app.Root.ChildCount).Select(app.Root.GetChildAt));
			Assert.Equal((248.0, 48.0), (axis.Width, axis.Height));
			var tiles = parts.fnnp.Select(slot => (HybridViewBase)slot.mpfm.Element).ToList();
			Assert.All(tiles, tile => Assert.Contains(tile, group.Children));
			Assert.Equal(new[] { (0.0, 0.0), (600.0, 0.0), (0.0, 440.0), (600.0, 440.0) }, tiles.Select(tile => (tile.X, tile.Y)));
			ContentLoaders.Sources = new SourceList();
		}

		[Fact]
		public void TheCountdownMovesItsBarDownTheTrackStartsOverAtTheEndResumesAndGoesWhenTurnedOff()
		{
			var (screen, scene, _, group, loop) = Screen();
			scene.prg = true;
			scene.gbg = 0.4;
			scene.crdp = new Bounds(10, 100, 0, 200);
			screen.StartProgress(false);
			Run(loop, () => scene.hrg > 0.25, 2000);
			var bar = Child(group, "gp");
			Assert.Equal((10.0, 10.0, 20.0), (bar.X, bar.Width, bar.Height));
			Assert.Equal(100 + 200 * scene.hrg, bar.Y, 1e-4); // the view keeps its place as a float
			// Keeps the highest share reached until the share falls back (the countdown starts over).
			double reached = scene.hrg;
			Run(loop, () => scene.hrg < reached || (reached = scene.hrg) < 0, 2000);
			Assert.True(scene.hrg < 0.25 && reached > 0.75);

			screen.PauseTimers();
			Assert.Equal(NodeState.Hidden, bar.State);
			screen.ResumeTimers();
			Assert.Equal(NodeState.Visible, bar.State);

			scene.gbg = 10;
			scene.hrg = 0.5;
			screen.StartProgress(true);
			double resumed = scene.hrg;
			Run(loop, () => scene.hrg != resumed, 2000);
			Assert.InRange(scene.hrg, 0.5, 0.55);

			scene.prg = false;
			screen.StartProgress(false);
			Assert.Null(Child(group, "gp"));
			screen.Dispose();
		}

		[Fact]
		public void TheHudShowsForOneTickRedrawingTheSceneAndAStoppedSceneLeavesItShown()
		{
			var (screen, _, wrapper, _, loop) = Screen();
			var hud = wrapper.bcpn.mpfm.mpfm;
			int drawn = wrapper.Renderer.Refreshes;
			Run(loop, () => hud.State == NodeState.Hidden, 2000);
			Assert.Equal((NodeState.Hidden, drawn + 1), (hud.State, wrapper.Renderer.Refreshes));
			screen.Dispose();

			var (stopped, scene, other, _, stoppedLoop) = Screen();
			scene.qrbp = true;
			Run(stoppedLoop, () => false, 300);
			Assert.Equal(NodeState.Visible, other.bcpn.mpfm.mpfm.State);
			stopped.Dispose();
		}

		[Fact]
		public void AutoAdvanceStepsTheColourAtItsRateAnInputStopsItAndRateZeroRestoresTheColourKept()
		{
			var (screen, scene, _, group, loop) = Screen();
			scene.gph.Color = new Brush2(10, 20, 30);
			scene.fph = 0.9;
			screen.OnInputReleased(new ChangedEventArgs { Mode = FlipMode.Animate });
			Assert.Equal((30, 10, 20), (scene.gph.Color.r, scene.gph.Color.g, scene.gph.Color.b));
			int stepped = Android.Graphics.Color.Argb(255, 30, 10, 20).ToArgb();
			Run(loop, () => Background(group) == stepped, 2000);
			Assert.Equal(stepped, Background(group));

			screen.OnInputReceived(null, new ChangedEventArgs { Mode = FlipMode.Animate });
			screen.OnInputReceived(null, new ChangedEventArgs { Mode = FlipMode.Animate, chbn = FlipMode.Undo });
			screen.AdvanceFrame();
			Assert.Equal(20, scene.gph.Color.r);
			scene.fph = 0;
			screen.AdvanceFrame();
			Assert.Equal((30, 10, 20), (scene.gph.Color.r, scene.gph.Color.g, scene.gph.Color.b));

			scene.fph = 0.9;
			scene.qrbp = true;
			screen.AdvanceFrame();
			Assert.Equal(30, scene.gph.Color.r);
			screen.Dispose();
		}

		[Fact]
		public void SidePanelsAttachOnceInTheirLayerAnUnderlaysLeftPanelGoesFirstAndTheBoardModeLocksThem()
		{
			var (screen, scene, wrapper, group, _) = Screen();
			wrapper.bmgp = Panel(wrapper);
			wrapper.mppn = Panel(wrapper);
			var left = (HybridViewBase)wrapper.bmgp.mpfm.Container;
			var right = (HybridViewBase)wrapper.mppn.mpfm.Container;
			screen.AttachLeftPanel();
			screen.AttachLeftPanel();
			screen.AttachRightPanel();
			Assert.Equal((1, 6, 7), (group.Children.Count(child => child == left), left.ZIndex, right.ZIndex));
			Assert.True(group.Children.IndexOf(left) < group.Children.IndexOf(right));
			scene.plbp = true;
			screen.UpdateInteractivity();
			Assert.Equal((false, false, NodeState.Visible), (left.Enabled, right.Enabled, wrapper.bcpn.mpfm.mpfm.State));
			screen.DetachLeftPanel();
			screen.DetachRightPanel();
			Assert.DoesNotContain(left, group.Children);
			Assert.DoesNotContain(right, group.Children);
			screen.Dispose();

			var (under, _, underWrapper, underGroup, _) = Screen(EffectKind.Underlay);
			underWrapper.bmgp = Panel(underWrapper);
			under.AttachLeftPanel();
			Assert.Same(underWrapper.bmgp.mpfm.Container, underGroup.Children[0]);
			Assert.Equal(1, ((HybridViewBase)underWrapper.bmgp.mpfm.Container).ZIndex);
			under.Dispose();
		}

		[Fact]
		public void TheDesignViewTakesOffTheRestartButtonAndCornerTilesAndPutsThemBack()
		{
			var (context, _) = Host();
			ContentLoaders.bfbp = false;
			var scene = new SceneDescription();
			var wrapper = new RenderWrapper(new SceneRenderer(context), scene, null) { bcpn = new RenderWrapper.Part<Hud> { mpfm = new Hud(scene, context) } };
			var slot = new ResourceSlot(new ResourceSource { rphn = HandlePosition.TopLeft }, context);
			wrapper.fnnp.Add(slot);
			ScreenBase screen = new SessionController();
			screen.Initialize(wrapper);
			var group = (ContainerFrame)screen.Group;
			var tile = (HybridViewBase)slot.mpfm.Element;
			Assert.Contains(tile, group.Children);
			Assert.Same(group, slot.mpfm.Parent);

			ContentLoaders.bfbp = true;
			screen.UpdateControllers(true);
			Assert.Equal(new[] { "hud", "mdfm" }, group.Children.Select(child => child.DebugName).OrderBy(name => name));
			Assert.Null(slot.mpfm.Parent);
			ContentLoaders.bfbp = false;
			screen.UpdateControllers(true);
			Assert.Contains(tile, group.Children);
			Assert.NotNull(Child(group, "rb"));
			screen.Dispose();
		}

		class RecordingScreen : SessionController
		{
			public List<string> Steps = new List<string>();

			public override async System.Threading.Tasks.Task ApplyCommandAsync(CommandItem command)
			{
				Steps.Add("start " + command.Text);
				await System.Threading.Tasks.Task.Delay(command.Text == "a" ? 50 : 1);
				Steps.Add("end " + command.Text);
			}
		}

		[Fact]
		public void CommandsAreAppliedOneAfterAnotherInTheirOrder()
		{
			var (_, loop) = Host();
			var screen = new RecordingScreen();
			Done(loop, screen.ApplyCommands(new List<CommandItem> { new CommandItem { Text = "a" }, new CommandItem { Text = "b" } }));
			Assert.Equal(new[] { "start a", "end a", "start b", "end b" }, screen.Steps);
		}
	}
}
