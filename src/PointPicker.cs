using System;
using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// Overlay that lets the user drag a scene element to a new position.
	/// </summary>
	public class PointPicker : IDisposable
	{
		/// <summary>
		/// Raised when the scene accepted the dragged element at its new position.
		/// </summary>
		public event EventHandler<EventArgs> Accepted;

		/// <summary>
		/// Raised when the user tapped instead of dragging, or the new position was not accepted.
		/// </summary>
		public event EventHandler<EventArgs> Rejected;

		private EventLog eventLog;
		private object context;
		private ContainerFrame frame;
		private BorderedFrame2 border;
		private SceneDescription scene;
		private Size size;
		private Point position;

		/// <summary>
		/// The handlers unsubscribe themselves during a gesture. These flags record which
		/// subscriptions remain, so RemoveEventListeners unregisters each key at most once.
		/// </summary>
		private bool dragStartedAttached;
		private bool draggedAttached;
		private bool dragEndedAttached;

		private bool tappedAttached;

		private bool disposed;

		/// <summary>
		/// Container frame of this overlay.
		/// </summary>
		public ContainerFrame Map
		{
			get
			{
				return frame;
			}
		}

		/// <summary>
		/// Reference to the <see cref="SceneDescription"/> of this instance.
		/// </summary>
		public SceneDescription RouteTarget
		{
			get
			{
				return scene;
			}
		}

		/// <summary>
		/// Creates new instance of <see cref="PointPicker"/>.
		/// </summary>
		public PointPicker(object context, Size size, SceneDescription scene)
		{
			eventLog = new EventLog();

			this.context = context;
			
			this.size = size.Clone();
			this.scene = scene;

			frame = new ContainerFrame(context);
			frame.DebugName = "nbp";
			frame.SetBackgroundColor4(NamedColor.Transparent);
			frame.SetBounds(0, 0, this.size.Width, this.size.Height);

			AddEventListeners();
		}

		private void UpdateBorder()
		{
			// The border is created and added on the first drag step only. Later calls just move
			// it to the scene's current frame.
			if (border == null)
			{
				border = new BorderedFrame2(context);
				border.DebugName = "bclp";
				border.SetStrokeColor(NamedColor.White);
				border.SetStrokeWidth(1);
				border.SetBackgroundColor5(ContentLoaders.ParseColor(scene.ColorName));
				ViewState2 style = new ViewState2(scene);
				border.CornerRadius = style.CornerRadius;
				border.State = NodeState.Visible;
				border.Speed = 0.9d;
				frame.AddChild(border);
			}
			border.SetBounds(scene.Layout.Frame.Location.X, scene.Layout.Frame.Location.Y, scene.Layout.Frame.Size.Width, scene.Layout.Frame.Size.Height);
			border.SetBounds(scene.Layout.Frame);
		}

		private void Complete()
		{
			bool rejected = true;
			// Exactly one event is raised: Accepted if there is a scene and it commits at this
			// size, Rejected otherwise.
			if (scene != null && scene.TryCommit(size))
			{
				rejected = false;
				if (Accepted != null)
				{
					Accepted(this, new EventArgs());
				}
			}

			if (rejected)
			{
				if (Rejected != null)
				{
					Rejected(this, new EventArgs());
				}
			}
		}

		private void AddEventListeners() // add event listeners
		{
			frame.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.DragStart, CommandKind.Drag, CommandKind.DragEnd });
			frame.SingleTapped += OnTapped;
			eventLog.Register("hbp");
			frame.Dragged += OnDragStarted;
			eventLog.Register("gbp");
			frame.Dragged += OnDragged;
			eventLog.Register("lbp");
			frame.GestureEnded += OnDragEnded;
			eventLog.Register("mbp");

			dragStartedAttached = true;
			draggedAttached = true;
			dragEndedAttached = true;
			tappedAttached = true;
		}

		private void RemoveEventListeners() // remove event listeners
		{
			// Only handlers that are still attached are removed. After a full drag, none of the
			// four are left.
			if (tappedAttached)
			{
				frame.SingleTapped -= OnTapped;
				eventLog.Unregister("hbp");
			}
			if (dragStartedAttached)
			{
				frame.Dragged -= OnDragStarted;
				eventLog.Unregister("gbp");
			}
			if (draggedAttached)
			{
				frame.Dragged -= OnDragged;
				eventLog.Unregister("lbp");
			}
			if (dragEndedAttached)
			{
				frame.GestureEnded -= OnDragEnded;
				eventLog.Unregister("mbp");
			}
		}

		#region ontap

		private void OnDragStarted(object sender, DragEventArgs e)
		{
			// Once a drag begins, a tap can no longer reject, and a second DragStarted cannot
			// reset the position.
			frame.Dragged -= OnDragStarted;
			eventLog.Unregister("gbp");

			frame.SingleTapped -= OnTapped;
			eventLog.Unregister("hbp");
			dragStartedAttached = false;
			tappedAttached = false;

			// The position starts at the touch point and OnDragged adds each delta. Starting at
			// (100, 200), deltas of (5, -3) give (105, 197).
			position = new Point { X = e.Position.X - e.DeltaX, Y = e.Position.Y - e.DeltaY };
			scene.BringToFront(position); // move 2 front
		}

		private void OnDragged(object sender, DragEventArgs e)
		{
			position.X += e.DeltaX;
			position.Y += e.DeltaY;
			scene.MoveTo(position, size);

			UpdateBorder();
		}

		private void OnDragEnded(object sender, EventArgs e)
		{
			// A tap ends a gesture too; only the end of a drag that started completes.
			if (dragStartedAttached)
			{
				return;
			}
			// Detaching both handlers before Complete means Complete runs at most once for each
			// instance.
			frame.Dragged -= OnDragged;
			eventLog.Unregister("lbp");

			frame.GestureEnded -= OnDragEnded;
			eventLog.Unregister("mbp");
			draggedAttached = false;
			dragEndedAttached = false;

			Complete();
		}

		private void OnTapped(object sender, EventArgs e)
		{
			// A tap rejects without calling Complete. This is possible only until a drag starts.
			if (Rejected != null)
			{
				Rejected(this, new EventArgs());
			}
		}

		#endregion

		/// <summary>
		/// The normal dispose function.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		///<summary>
		/// A true (de)constructor.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				// destroy managed resources
				RemoveEventListeners();
				ConsoleLogger.Release(eventLog.Dump());

				// The border exists only if at least one drag step happened.
				if (border != null)
				{
					frame.RemoveChild(border);
					border.Dispose();
				}

				frame.Dispose();
			}

			// destroy unmanaged resources
			disposed = true;
		}

		~PointPicker()
		{
			Dispose(false);
		}
	}
}
