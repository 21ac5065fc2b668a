using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Views;
using Xunit;

namespace DalraVel.Tests
{
	public class WidgetBaseTests
	{
		/// <summary>A context for the widgets, with the host's UI loop installed as the app's.</summary>
		public static (Activity context, AndroidHost.UiLoop loop) Host()
		{
			var context = new Activity();
			var loop = new AndroidHost.UiLoop();
			Application.Install(context, loop);
			return (context, loop);
		}

		/// <summary>Runs the UI loop until the condition holds or the time is up.</summary>
		public static void Run(AndroidHost.UiLoop loop, Func<bool> until, int ms)
		{
			loop.Run(until, DateTime.UtcNow.AddMilliseconds(ms));
		}

		/// <summary>Runs the UI loop until the task is done (its continuations may be posted to the loop).</summary>
		public static void Done(AndroidHost.UiLoop loop, System.Threading.Tasks.Task task, int ms = 5000)
		{
			Run(loop, () => task.IsCompleted, ms);
			task.GetAwaiter().GetResult();
		}

		static ContainerFrame Frame(object context, string name)
		{
			return new ContainerFrame(context) { DebugName = name };
		}

		public static void Touch(HybridViewBase view, MotionEventActions action, long down, long at, float x, float y)
		{
			view.View.DispatchTouchEvent(MotionEvent.Obtain(down, at, action, x, y, 0));
		}

		[Fact]
		public void J1_01_ViewBase_PlacesSizesShowsAndKeepsChildrenInStep()
		{
			var (context, _) = Host();
			var frame = Frame(context, "f");
			var a = Frame(context, "a");
			var b = Frame(context, "b");
			frame.AddChild(a);
			frame.InsertChild(0, b);
			Assert.Equal(new HybridViewBase[] { b, a }, frame.Children);
			Assert.Same(b.View, frame.Container.GetChildAt(0));
			Assert.Same(frame, a.Parent);

			a.SetPosition(10, 20);
			a.SetSize(100, 50);
			Assert.Equal((10.0, 20.0, 100.0, 50.0), (a.X, a.Y, a.Width, a.Height));
			a.Speed = 0.5;
			a.Enabled = false;
			Assert.Equal((0.5f, false), (a.View.Alpha, a.View.Enabled));
			a.State = NodeState.Hidden;
			Assert.Equal((NodeState.Hidden, ViewStates.Invisible), (a.State, a.View.Visibility));
			a.State = NodeState.Normal;
			Assert.Equal(NodeState.Visible, a.State);

			frame.RemoveChild(b);
			Assert.Equal(new HybridViewBase[] { a }, frame.Children);
			Assert.Equal(1, frame.Container.ChildCount);
			Assert.Null(b.Parent);
			Assert.False(b.IsAttached);
		}

		[Fact]
		public void NaNKeepsAValueAndAHiddenWidgetKeepsItsSize()
		{
			var (context, _) = Host();
			var a = Frame(context, "a");
			a.SetPosition(10, 20);
			a.SetSize(100, 50);
			a.SetPosition(double.NaN, 30);
			a.SetSize(double.NaN, 60);
			Assert.Equal((10.0, 30.0, 100.0, 60.0), (a.X, a.Y, a.Width, a.Height));

			a.State = NodeState.Hidden;
			a.State = NodeState.Hidden;
			Assert.Equal((0.0, 0.0), (a.Width, a.Height));
			a.State = NodeState.Visible;
			Assert.Equal((100.0, 60.0, ViewStates.Visible), (a.Width, a.Height, a.View.Visibility));
		}

		[Fact]
		public void ZIndexPutsAViewAfterTheSiblingsItDoesNotExceed()
		{
			var (context, _) = Host();
			var frame = Frame(context, "f");
			var a = Frame(context, "a");
			var b = Frame(context, "b");
			var c = Frame(context, "c");
			frame.AddChild(a);
			frame.AddChild(b);
			frame.AddChild(c);
			b.ZIndex = 2;
			a.ZIndex = 1;
			Assert.Equal(new View[] { c.View, a.View, b.View }, new[] { frame.Container.GetChildAt(0), frame.Container.GetChildAt(1), frame.Container.GetChildAt(2) });

			// A child that has its ZIndex before it is added takes its place on being added.
			var d = Frame(context, "d");
			d.ZIndex = 1;
			frame.AddChild(d);
			Assert.Same(d.View, frame.Container.GetChildAt(2));
		}

		[Fact]
		public void GestureKindsReachTheirEventsAndDisposeUnsubscribesThem()
		{
			var (context, loop) = Host();
			var view = Frame(context, "v");
			var seen = new List<string>();
			view.SingleTapped += (s, e) => seen.Add("tap:" + (s == view));
			view.DoubleTapped += (s, e) => seen.Add("double");
			view.LongPressed += (s, e) => seen.Add("long");
			view.PointerDown += (s, e) => seen.Add("down:" + e.X + "," + e.Y);
			view.Dragged += (s, e) => seen.Add("drag:" + e.DeltaX + "," + e.DeltaY);
			view.GestureEnded += (s, e) => seen.Add("end");
			view.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.DoubleTap, CommandKind.LongPress, CommandKind.DragStart, CommandKind.Drag, CommandKind.DragEnd });

			long t = Environment.TickCount64;
			Touch(view, MotionEventActions.Down, t, t, 5, 5);
			Touch(view, MotionEventActions.Up, t, t + 50, 5, 5);
			Run(loop, () => seen.Contains("tap:True"), 2000);
			Assert.Equal(new[] { "down:5,5", "end", "tap:True" }, seen);

			seen.Clear();
			t = Environment.TickCount64;
			Touch(view, MotionEventActions.Down, t, t, 5, 5);
			Touch(view, MotionEventActions.Up, t, t + 40, 5, 5);
			Touch(view, MotionEventActions.Down, t + 100, t + 100, 5, 5);
			Touch(view, MotionEventActions.Up, t + 100, t + 140, 5, 5);
			Run(loop, () => false, 500);
			Assert.Contains("double", seen);
			Assert.DoesNotContain("tap:True", seen);

			seen.Clear();
			t = Environment.TickCount64;
			Touch(view, MotionEventActions.Down, t, t, 100, 200);
			Touch(view, MotionEventActions.Move, t, t + 20, 112, 195);
			Touch(view, MotionEventActions.Up, t, t + 200, 112, 195);
			Assert.Equal(new[] { "down:100,200", "drag:12,-5", "end" }, seen);

			seen.Clear();
			t = Environment.TickCount64;
			Touch(view, MotionEventActions.Down, t, t, 5, 5);
			Run(loop, () => seen.Contains("long"), 2000);
			Touch(view, MotionEventActions.Up, t, Environment.TickCount64, 5, 5);
			Assert.Equal(new[] { "down:5,5", "long", "end" }, seen);

			var log = new StringWriter();
			var saved = Console.Out;
			Console.SetOut(log);
			try { view.Dispose(); }
			finally { Console.SetOut(saved); }
			Assert.Equal("", log.ToString());
		}

		[Fact]
		public void AnimationsRunOnTheUiLoopOnlyUnderAnActiveRoot()
		{
			var (context, loop) = Host();
			SessionState.Texts = SessionState.CreateTextTable(SessionState.Language, SessionState.Context);
			var root = Frame(context, "rlqm");
			var child = Frame(context, "c");
			root.AddChild(child);
			child.SetSize(10, 10);
			child.AnimateX(0, 100, true);
			child.AnimateAlpha(1, 0.5, true);
			Assert.Equal(0.0, child.X);
			Run(loop, () => child.X == 100 && child.Speed == 0.5, 3000);
			Assert.Equal((100.0, 0.5), (child.X, child.Speed));

			// Under a root that is not the app's, nothing moves.
			var other = Frame(context, "o");
			var lone = Frame(context, "l");
			other.AddChild(lone);
			lone.SetSize(10, 10);
			lone.AnimateY(0, 100, true);
			Run(loop, () => false, 500);
			Assert.Equal(0.0, lone.Y);
		}

		[Fact]
		public void WidgetsAnimateOnTheAppsRootFrames()
		{
			var (_, _, activity) = StartTests.Start();
			var (context, loop) = Host();
			foreach (var root in new[] { (ContainerFrame)ContentLoaders.Context.MainView, ((MainActivity)activity).Host.Root })
			{
				var child = Frame(context, "c");
				root.AddChild(child);
				child.SetSize(10, 10);
				child.AnimateX(0, 100, true);
				Run(loop, () => child.X == 100, 3000);
				Assert.Equal(100.0, child.X);
			}
		}
	}
}
