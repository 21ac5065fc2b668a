/*
 * Shows a marker image inside a black frame that fills the given size. The constructor resets
 * MapState, centres its Origin, places the image at MapState.Position, starts a 5000 timer and
 * subscribes all handlers. Each tick advances MapState and moves the image to the new Position.
 * Dragging the frame changes two opacity settings kept in ContentLoaders.Settings, while a double
 * tap on the image flips isToggled and swaps the image. While isToggled is set, frame taps and
 * drags do nothing; otherwise a frame tap stops the timer and raises Finished.
 */
using System;
using System.Collections.Generic;
namespace DalraVel
{
	/// <summary>
	/// Full-screen view showing a marker image that moves on a timer; tapping the view raises <see cref="Finished"/>.
	/// </summary>
	public class LocationView : IDisposable
	{
		/// <summary>
		/// Raised when the user taps the view while the marker is not toggled.
		/// </summary>
		public event EventHandler<EventArgs> Finished;

		/// <summary>
		/// Receives a name for each subscription made in AddEventListeners and drops it in
		/// RemoveEventListeners; its dump goes to ConsoleLogger during dispose.
		/// </summary>
		private EventLog eventLog;

		private object context;
		private ContainerFrame frame;
		private ImageCell markerImage;
		/// <summary>
		/// When true, OnFrameTapped and OnFrameDragged do nothing; only ToggleState changes it.
		/// </summary>
		private bool isToggled;
		private TimerNotifier timer;
		/// <summary>
		/// A stored 0 counts as unset: reading it writes 1 back to the settings first. Other values
		/// are clamped only on return, so a stored 0.1 reads as 0.2 but stays 0.1 in the settings.
		/// </summary>
		private double FrameOpacity
		{
			get
			{
				if (ContentLoaders.Settings.FrameOpacity == 0)
				{
					ContentLoaders.Settings.FrameOpacity = 1;
				}
				return ClampOpacity(ContentLoaders.Settings.FrameOpacity);
			}
			set
			{
				ContentLoaders.Settings.FrameOpacity = ClampOpacity(value);
			}
		}

		/// <summary>
		/// Follows the same rules as FrameOpacity, but for the ImageOpacity setting.
		/// </summary>
		private double ImageOpacity
		{
			get
			{
				if (ContentLoaders.Settings.ImageOpacity == 0)
				{
					ContentLoaders.Settings.ImageOpacity = 1;
				}
				return ClampOpacity(ContentLoaders.Settings.ImageOpacity);
			}
			set
			{
				ContentLoaders.Settings.ImageOpacity = ClampOpacity(value);
			}
		}

		/// <summary>
		/// Lets Dispose(bool) run its cleanup only once.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Container frame of this view.
		/// </summary>
		public ContainerFrame Map
		{
			get
			{
				return frame;
			}
		}

		/// <summary>
		/// Creates a new instance of <see cref="LocationView"/>.
		/// </summary>
		public LocationView(object context, Size size)
		{
			eventLog = new EventLog();

			this.context = context;

			frame = new ContainerFrame(this.context);
			frame.DebugName = "fhmp";
			frame.SetBackgroundColor3(ColorConverter.GetColor(NamedColor.Black));
			// The frame's Speed takes the clamped frame opacity, so it always starts between 0.2
			// and 1.
			frame.Speed = FrameOpacity;
			frame.SetBounds(0, 0, size.Width, size.Height);

			markerImage = new ImageCell(this.context);
			markerImage.DebugName = "chmp";
			markerImage.KeepAspectRatio = true;
			// The reset comes before Origin is set, and Position is read only after both steps
			// when placing the image.
			MapState.Reset();
			// This centres the marker square. With an 800x600 size and a MarkerSize of 100, Origin
			// is (350, 250).
			MapState.Origin = new Point { X = (size.Width - ContentLoaders.MarkerSize) / 2, Y = (size.Height - ContentLoaders.MarkerSize) / 2 };
			markerImage.SetBounds(MapState.Position.X, MapState.Position.Y, ContentLoaders.MarkerSize, ContentLoaders.MarkerSize);
			markerImage.LoadImage("lfmp.png");
			markerImage.Speed = ImageOpacity;
			frame.AddChild(markerImage);

			isToggled = false;
			timer = new TimerNotifier();
			// Ticks reach OnTimerTicked only after AddEventListeners subscribes it below.
			timer.Start(5000);

			AddEventListeners();
		}

		/// <summary>
		/// Sets position and size of this object.
		/// </summary>
		/// <param name="size">the size</param>
		public void Resize(Size size)
		{
			frame.SetBounds(0, 0, size.Width, size.Height);
			// Resize recomputes the centred Origin with the constructor's formula but does not
			// reset MapState.
			MapState.Origin = new Point { X = (size.Width - ContentLoaders.MarkerSize) / 2, Y = (size.Height - ContentLoaders.MarkerSize) / 2 };
			markerImage.SetBounds(MapState.Position.X, MapState.Position.Y, ContentLoaders.MarkerSize, ContentLoaders.MarkerSize);
		}

		private void OnFrameTapped(object sender, EventArgs e) // onClick
		{
			if (!isToggled)
			{
				RaiseFinished();
			}
		}
		private void OnFrameLongPressed(object sender, EventArgs e) { }
		private void OnFrameDragStarted(object sender, PointerEventArgs e) { }
		private void OnFrameDragged(object sender, DragEventArgs e) // onScroll
		{
			if (!isToggled)
			{
				// A vertical drag of 400 units raises frame opacity by 0.1, and the setter clamps
				// the result. The clamped value is then applied to Speed. The horizontal delta
				// changes image opacity in the same way.
				FrameOpacity += e.DeltaY / 4000;
				frame.Speed = FrameOpacity;
				ImageOpacity += e.DeltaX / 4000;
				markerImage.Speed = ImageOpacity;
			}
		}
		private void OnFrameDragEnded(object sender, EventArgs e) { }

		private void OnFramePinchStarted(object sender, InputEventArgs e) { }
		private void OnFramePinched(object sender, InputEventArgs e) { }
		private void OnFramePinchEnded(object sender, EventArgs e) { }

		private void OnImageTapped(object sender, EventArgs e) { }
		private void OnImageDoubleTapped(object sender, EventArgs e) // onToggle
		{
			ToggleState();
		}
		private void OnImageLongPressed(object sender, EventArgs e) { }

		private void OnImagePinchStarted(object sender, InputEventArgs e) { }
		private void OnImagePinched(object sender, InputEventArgs e) { }
		private void OnImagePinchEnded(object sender, EventArgs e) { }

		/// <summary>
		/// Keeps running whether or not isToggled is set, so the marker keeps moving while toggled.
		/// </summary>
		private void OnTimerTicked(object sender, EventArgs e)
		{
			MapState.Step();
			Point position = MapState.Position;
			markerImage.MoveTo(position.X, position.Y);
		}

		private void AddEventListeners() // add event listeners
		{
			timer.Ticked += OnTimerTicked;
			eventLog.Register("hdm");

			// The frame is given its list of commands before its gesture events are subscribed.
			// The image gets the same treatment below.
			frame.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.LongPress, CommandKind.DragStart, CommandKind.Drag, CommandKind.DragEnd, CommandKind.PinchStart, CommandKind.Pinch, CommandKind.PinchEnd });
			frame.SingleTapped += OnFrameTapped;
			eventLog.Register("dr");
			frame.LongPressed += OnFrameLongPressed;
			eventLog.Register("fr");
			frame.PointerDown += OnFrameDragStarted;
			eventLog.Register("mr");
			frame.Dragged += OnFrameDragged;
			eventLog.Register("nr");
			frame.GestureEnded += OnFrameDragEnded;
			eventLog.Register("pr");
			frame.PinchStarted += OnFramePinchStarted;
			eventLog.Register("gr");
			frame.Pinched += OnFramePinched;
			eventLog.Register("lr");
			frame.PinchEnded += OnFramePinchEnded;
			eventLog.Register("hr");

			markerImage.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.DoubleTap, CommandKind.LongPress, CommandKind.PinchStart, CommandKind.Pinch, CommandKind.PinchEnd });
			markerImage.SingleTapped += OnImageTapped;
			eventLog.Register("mb");
			markerImage.DoubleTapped += OnImageDoubleTapped;
			eventLog.Register("rr");
			markerImage.LongPressed += OnImageLongPressed;
			eventLog.Register("nb");
			markerImage.PinchStarted += OnImagePinchStarted;
			eventLog.Register("qb");
			markerImage.Pinched += OnImagePinched;
			eventLog.Register("br");
			markerImage.PinchEnded += OnImagePinchEnded;
			eventLog.Register("pb");
		}

		private void RemoveEventListeners() // remove event listeners
		{
			timer.Ticked -= OnTimerTicked;
			eventLog.Unregister("hdm");

			frame.SingleTapped -= OnFrameTapped;
			eventLog.Unregister("dr");
			frame.LongPressed -= OnFrameLongPressed;
			eventLog.Unregister("fr");
			frame.PointerDown -= OnFrameDragStarted;
			eventLog.Unregister("mr");
			frame.Dragged -= OnFrameDragged;
			eventLog.Unregister("nr");
			frame.GestureEnded -= OnFrameDragEnded;
			eventLog.Unregister("pr");
			frame.PinchStarted -= OnFramePinchStarted;
			eventLog.Unregister("gr");
			frame.Pinched -= OnFramePinched;
			eventLog.Unregister("lr");
			frame.PinchEnded -= OnFramePinchEnded;
			eventLog.Unregister("hr");

			markerImage.SingleTapped -= OnImageTapped;
			eventLog.Unregister("mb");
			markerImage.DoubleTapped -= OnImageDoubleTapped;
			eventLog.Unregister("rr");
			markerImage.LongPressed -= OnImageLongPressed;
			eventLog.Unregister("nb");
			markerImage.PinchStarted -= OnImagePinchStarted;
			eventLog.Unregister("qb");
			markerImage.Pinched -= OnImagePinched;
			eventLog.Unregister("br");
			markerImage.PinchEnded -= OnImagePinchEnded;
			eventLog.Unregister("pb");
		}

		private void ToggleState() // toggle state open / closed, with image
		{
			// Each double tap flips the state and loads the matching image, so two double taps
			// return to the start image.
			isToggled = !isToggled;
			markerImage.LoadImage(isToggled ? "rhmp.png" : "lfmp.png");
		}

		private void RaiseFinished()
		{
			// Stopping first freezes the marker before subscribers run. The event is raised only
			// if it has subscribers, though the timer stops either way.
			timer.Stop();
			if (Finished != null)
			{
				Finished(this, new EventArgs());
			}
		}

		private double ClampOpacity(double value)
		{
			// Keeps values within 0.2 to 1. For example, 1.3 becomes 1 and 0.05 becomes 0.2.
			return Math.Max(0.2, Math.Min(value, 1));
		}

		/// <summary>
		/// The normal dispose function.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// A true (de)constructor.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// A second call returns at once, so handlers are not removed twice and disposed
			// objects are not touched again.
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				// destroy managed resources
				RemoveEventListeners();
				// The dump is taken after RemoveEventListeners, so it reflects the log once every
				// subscription is undone.
				ConsoleLogger.Release(eventLog.Dump());
				if (timer != null)
				{
					timer.Stop();
					timer.Dispose();
					timer = null;
				}

				// The image is detached from the frame before either one is disposed, and the
				// frame is disposed last.
				frame.RemoveChild(markerImage);
				markerImage.Dispose();
				frame.Dispose();
			}
			// or destroy unmanaged resources
			disposed = true;
		}

		/// <summary>
		/// It passes false, so a finalizer run skips the managed cleanup and only sets disposed.
		/// </summary>
		~LocationView()
		{
			Dispose(false);
		}
	}
}
