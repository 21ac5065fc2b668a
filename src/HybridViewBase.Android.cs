/*
 * Wraps a native Android View as a ViewNode, so the node's position, size, alpha, enabled flag and
 * visibility read and write the view's coordinates, LayoutParameters and properties. The
 * constructor does not create nativeView, so it must be assigned before Initialize or any getter
 * runs. Extent keeps the last non-zero size, which lets hiding shrink the view to 0 by 0 and
 * showing restore it. Gestures are wired on demand: UpdateItem lazily installs one nested
 * TouchGestureListener and subscribes private handlers that re-raise its events from the widget,
 * some under both a touch name and a pointer name. Dispose calls RefreshAll, logs the handler
 * names recorded in eventLog and releases the native view, after which the null-checked setters do
 * nothing.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Views;
using Android.Widget;


namespace DalraVel
{
	/// <summary>
	/// Widget impl para Android.
	/// </summary>
	public abstract class HybridViewBase : ViewNode, IShape, Container, IDisposable
	{
		/// <summary>
		/// Eventos.
		/// </summary>
        public event EventHandler<EventArgs> SingleTapped, DoubleTapped, LongPressed, Pressed, Hovered, Flung, GestureEnded, GestureReleased;
        /// <summary>
        /// The touch-named events fire only while the matching CommandKind is registered through
        /// UpdateItem: Tapped, DoubleTapped, LongTapped, Down, TapDrag, Up, Drag, WheelDrag and
        /// Dragout.
        /// </summary>
        public event EventHandler<InputEventArgs> TouchDown, Scrolled;
        public event EventHandler<DragEventArgs> Dragged;
        public event EventHandler<PointerEventArgs> PointerDown;
        // Two-finger gestures: none is recognised here (one pointer), so these are never raised.
        public event EventHandler<InputEventArgs> PinchStarted, Pinched;
        public event EventHandler<EventArgs> PinchEnded;
        // The same gestures under the names of a pointer: touched (down), activated (tap), left click (up),
        // right click (long press) and moved (drag).
        public event EventHandler<EventArgs> Touched, Activated, LeftClicked, Moved;
        public event EventHandler<InputEventArgs> RightClicked;

		/// <summary>
		/// Records the name of each private handler as UpdateItem hooks it and RefreshItem unhooks
		/// it; Dispose dumps the record to ConsoleLogger.Release.
		/// </summary>
		private EventLog eventLog;

		/// <summary>
		/// Listener para eventos.
		/// </summary>
		private TouchGestureListener gestureListener;

		private string label2;

		/// <summary>
		/// El zorder
		/// </summary>
		private int zIndex;

        /// <summary>
        /// Set by Dispose so a second Dispose call, or the finalizer after an explicit Dispose,
        /// does nothing.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// La vista.
        /// </summary>
        protected View nativeView;
		/// <summary>
		/// Returns null once Dispose has run.
		/// </summary>
		public View View {
			get { return this.nativeView; }
		}

		/// <summary>
		/// El contexto.
		/// </summary>
		protected Context context;

        /// <summary>
        /// Only the event log is created here; nativeView stays unset until assigned elsewhere.
        /// </summary>
        public HybridViewBase() {

			eventLog = new EventLog ();
			InitializeContext (this);
		}

		/// <summary>
		/// Gives the view 0 by 0 LayoutParameters, which the Width and Height getters read, so
		/// nativeView must already exist and the widget reports 0 by 0 until sized.
		/// </summary>
		public void Initialize(Context context) 
		{
			this.context = context;
			this.nativeView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams (0, 0);
		}

		public string Label2 {
			get { return label2; }
			set { label2 = value; }
		}


        #region Transformaciones


        /// <summary>
        /// A NaN argument leaves that coordinate as it is, so SetPosition(double.NaN, 10) moves the
        /// widget only vertically; SetSize treats NaN the same way.
        /// </summary>
        public override void SetPosition(double x, double y) {

            if (!double.IsNaN(x))
                this.X = x;
            if (!double.IsNaN(y))
                this.Y = y;
        }

        public override void SetSize(double width, double height) {

            if (!double.IsNaN(width))
                this.Width = width;
            if (!double.IsNaN(height))
                this.Height = height;
        }

        public override void TransitionBounds(double x, double y, double width, double height) {
        }


        public void OnLayout() {
        }

        #endregion


        /// <summary>
        /// X and Y are the view's translated position as floats; the setters are no-ops once
        /// nativeView is null, while the getters read it directly.
        /// </summary>
        public override double X {
			get {
				return this.nativeView.GetX ();
			}
			set {	
				if (this.nativeView == null)
					return;
				this.nativeView.SetX ((float)value);
			}
		}

		public override double Y {
			get {
				return this.nativeView.GetY ();
			}
			set {	
				if (this.nativeView == null)
					return;
				this.nativeView.SetY ((float)value);
			}
		}

		/// <summary>
		/// The setter truncates to an int pixel count (12.7 becomes 12) and reassigns
		/// LayoutParameters so Android lays the view out again; the getter returns that int, which
		/// Android may also hold as a negative size constant.
		/// </summary>
		public override double Width{
			get {
				return this.nativeView.LayoutParameters.Width;       
			}
			set {				

				int c = (int)value;
				if (this.nativeView == null)
					return;
				var layoutParams = this.nativeView.LayoutParameters;
				layoutParams.Width = c;
				this.nativeView.LayoutParameters = layoutParams;
				// Zero is not stored, so shrinking to 0 while hiding keeps the previous size in
				// Extent for State to restore.
				if (value != 0)
					Extent.Width = value;
				OnWidthChanged ();
			}
		}	



		/// <summary>
		/// Same as Width: truncated, reassigned as LayoutParameters, non-zero values kept in
		/// Extent.Height, then OnHeightChanged.
		/// </summary>
		public override double Height{
			get {
				return this.nativeView.LayoutParameters.Height;              
			}
			set {

				int h = (int)value;
				if (this.nativeView == null)
					return;
				var layoutParams = this.nativeView.LayoutParameters;
				layoutParams.Height = h;
				this.nativeView.LayoutParameters = layoutParams;
				if (value != 0)
					Extent.Height = value;
				OnHeightChanged ();
			}
		}

        public override Bounds BoundsRect
        {
            get
            {
                return null;
            }
        }

		/// <summary>
		/// Setting the value reorders the native view among its siblings at once.
		/// </summary>
		public int ZIndex {
			get {
				return zIndex;
			}
			set {
				zIndex = value;
				ReorderChildren ();
			}
		}
        
		#region Apariencia

		/// <summary>
		/// Posicionar el widget en la forma correcta de acuerdo con su zorder.
		/// </summary>
		public void ReorderChildren() {

			// Runs only for an attached widget with a parent and a non-zero ZIndex; every child of
			// Parent is enumerated as a HybridViewBase.
			if (IsAttached && ZIndex != 0 && Parent != null) 
			{
				var ja =  this.nativeView.Parent as ViewGroup;
				if (ja != null) 
				{

					// The target index counts the siblings whose ZIndex is not greater than this
					// one, so with siblings at 1, 3 and 5 and this widget at 3 it becomes 2, after
					// both lower-or-equal siblings; this assumes the native child order follows
					// Parent.Children.
					var index = ja.IndexOfChild (nativeView);
					int correctPosition = 0;
					var padre = Parent as HybridViewBase;
					foreach(HybridViewBase hijo in padre.Children)
					{
						if (hijo.ZIndex <= ZIndex && hijo.Id != Id)
							correctPosition ++;
					}

					// The view is moved only when it is out of place, removing it first and then
					// inserting it at the computed index.
					if (index != correctPosition)
					{
						ja.RemoveViewAt (index);
						ja.AddView (nativeView, correctPosition);
					}
				}
			}

		}

     
		/// <summary>
		/// The widget reports Hidden when the view is not Visible or either layout size is zero or
		/// negative.
		/// </summary>
		public override NodeState State {
			get {
				if (this.nativeView.Visibility != Android.Views.ViewStates.Visible || Width <= 0 || Height <= 0)
					return NodeState.Hidden;
				return NodeState.Visible;
			}
			set {
				
				if (this.nativeView == null)
					return;

				// Hiding saves the current size into Extent only if both sides are positive, then
				// shrinks to 0 by 0; showing restores the Extent size.
				if (value == NodeState.Hidden) 
				{
					if (Width > 0 && Height > 0)
					{
						Extent.Width = Width;
						Extent.Height = Height;
					}
					SetSize (0, 0);
				}
				else
					SetSize (Extent.Width, Extent.Height);
				// Any value other than Visible makes the view Invisible.
				this.nativeView.Visibility = value == NodeState.Visible ? Android.Views.ViewStates.Visible : ViewStates.Invisible;

			}
		}

		/// <summary>
		/// Speed is stored as the view's Alpha, truncated to a float.
		/// </summary>
		public override double Speed {
			get {
				return this.nativeView.Alpha;
			}
			set {
				if (this.nativeView == null)
					return;
				this.nativeView.Alpha = (float)value;
			}
		}

		/// <summary>
		/// Gets or sets the enabled.
		/// </summary>
		/// <value>The enabled.</value>
		public bool Enabled {
			get {
				return this.nativeView.Enabled;
			}
			set {
				if (this.nativeView == null)
					return;
				this.nativeView.Enabled = value;
			}
		}


		#endregion

		#region Métodos


		public void SetPadding(double left, double top, double right, double bottom) {
		}

		public void ApplyConstraint(LabelStyle style) {
		}

		public void ApplyTransform(TextAlignment alignment) {
		}

		public override void ResetBounds(double x, double y, double width, double height) {	
			SetBounds(x, y, width, height);
		}

		#endregion

		#region Gestures


        /// <summary>
        /// Runs only when from differs from to and IsEffectivelyActive accepts the parent; the
        /// animator lasts ContentLoaders.DurationMs and writes each animated value through the
        /// Width setter, so Extent and OnWidthChanged update on every frame.
        /// </summary>
        public void AnimateWidth(double from, double to, bool animate) {

            if (from != to)
                if (IsEffectivelyActive(Parent as HybridViewBase, 0))
                {
                    var a = ValueAnimator.OfFloat((float)from, (float)to);
                    a.SetDuration((long)ContentLoaders.DurationMs);
                    a.Update += (sender, e) => Width = (double)e.Animation.AnimatedValue;
                    a.Start();
                }
        }

        /// <summary>
        /// Same as AnimateWidth, driving the Height setter.
        /// </summary>
        public void AnimateHeight(double from, double to, bool animate) {

            if (from != to)
                if (IsEffectivelyActive(Parent as HybridViewBase, 0))
                {
                    var a = ValueAnimator.OfFloat((float)from, (float)to);
                    a.SetDuration((long)ContentLoaders.DurationMs);
                    a.Update += (sender, e) => Height = (double)e.Animation.AnimatedValue;
                    a.Start();
                }
        }

        /// <summary>
        /// Same as AnimateWidth, driving the X setter.
        /// </summary>
        public void AnimateX(double from, double to, bool animate) {

            if (from != to)
                if (IsEffectivelyActive(Parent as HybridViewBase, 0))
                {
                    var a = ValueAnimator.OfFloat((float)from, (float)to);
                    a.SetDuration((long)ContentLoaders.DurationMs);
                    a.Update += (sender, e) => X = (double)e.Animation.AnimatedValue;
                    a.Start();
                }
        }

        /// <summary>
        /// Same as AnimateWidth, driving the Y setter.
        /// </summary>
        public void AnimateY(double from, double to, bool animate) {

            if (from != to)
                if (IsEffectivelyActive(Parent as HybridViewBase, 0))
                {
                    var a = ValueAnimator.OfFloat((float)from, (float)to);
                    a.SetDuration((long)ContentLoaders.DurationMs);
                    a.Update += (sender, e) => Y = (double)e.Animation.AnimatedValue;
                    a.Start();
                }
        }

        /// <summary>
        /// Same as AnimateWidth, driving Speed and so the view's Alpha.
        /// </summary>
        public void AnimateAlpha(double from, double to, bool animate) {

            if (from != to)
                if (IsEffectivelyActive(Parent as HybridViewBase, 0))
                {
                    var a = ValueAnimator.OfFloat((float)from, (float)to);
                    a.SetDuration((long)ContentLoaders.DurationMs);
                    a.Update += (sender, e) => Speed = (double)e.Animation.AnimatedValue;
                    a.Start();
                }
        }


		/// <summary>
		/// Items guards against duplicates, so each handler is attached at most once per gesture; a
		/// CommandKind not matched below is still added to Items but hooks nothing.
		/// </summary>
		public override void UpdateItem(CommandKind gesture) 
		{

            if (!this.Items.Contains(gesture)) 
			{
				this.Items.Add(gesture);
                // The listener is created on the first registered gesture and installed as the
                // view's touch listener; it is reused for every later gesture.
                if (gestureListener == null)
				{
                    gestureListener = new TouchGestureListener();
                    gestureListener.elementName = DebugName;
                    this.nativeView.SetOnTouchListener(gestureListener);
                }

                if (gesture == CommandKind.Tapped)
				{
                    gestureListener.SingleTapped += OnSingleTapped;
                    this.eventLog.Register("OnSingleTapped");	
                }
                if (gesture == CommandKind.DoubleTapped)
				{
                    gestureListener.DoubleTapped += OnDoubleTapped;
                    this.eventLog.Register("OnDoubleTapped");
                }
                if (gesture == CommandKind.LongTapped)
				{
                    gestureListener.LongPressed += OnLongPressed;
                    this.eventLog.Register("OnLongPressed");
                }
				if (gesture == CommandKind.Down)
				{
                    gestureListener.TouchDown += OnTouchDown;
                    this.eventLog.Register("OnTouchDown");
                }
				if (gesture == CommandKind.TapDrag)
				{
                    gestureListener.Scrolled += OnScrolled;
                    this.eventLog.Register("OnScrolled");
                }
				if (gesture == CommandKind.Up)
				{
                    gestureListener.GestureEnded += OnGestureEnded;
                    this.eventLog.Register("OnGestureEnded");
                }
				if (gesture == CommandKind.Drag)
				{
                    gestureListener.Dragged += OnDragged;
                    this.eventLog.Register("OnDragged");
                }
				if (gesture == CommandKind.WheelDrag)
				{
                    gestureListener.PointerDown += OnPointerDown;
                    this.eventLog.Register("OnPointerDown");
                }
                if (gesture == CommandKind.Dragout)
                {
                    gestureListener.GestureReleased += OnGestureReleased;
                    this.eventLog.Register("OnGestureReleased");
                }
            }
        }

        /// <summary>
        /// Mirrors UpdateItem: it does nothing before any gesture was registered or for a gesture
        /// not in Items, and the listener stays installed even when no gestures remain.
        /// </summary>
        public override void RefreshItem(CommandKind gesture) 
		{

            if (gestureListener == null)
                return;
            if (this.Items.Contains(gesture)) 
			{
                this.Items.Remove(gesture);
                if (gesture == CommandKind.Tapped)
				{
                    gestureListener.SingleTapped -= OnSingleTapped;
                    this.eventLog.Unregister("OnSingleTapped");
                }
                if (gesture == CommandKind.DoubleTapped)
				{
                    gestureListener.DoubleTapped -= OnDoubleTapped;
                    this.eventLog.Unregister("OnDoubleTapped");
                }
                if (gesture == CommandKind.LongTapped)
				{
                    gestureListener.LongPressed -= OnLongPressed;
                    this.eventLog.Unregister("OnLongPressed");
                }
                if (gesture == CommandKind.Down)
				{
                    gestureListener.TouchDown -= OnTouchDown;
                    this.eventLog.Unregister("OnTouchDown");
                }
				if (gesture == CommandKind.TapDrag)
				{
                    gestureListener.Scrolled -= OnScrolled;
                    this.eventLog.Unregister("OnScrolled");
                }
				if (gesture == CommandKind.Up)
				{
                    gestureListener.GestureEnded -= OnGestureEnded;
                    this.eventLog.Unregister("OnGestureEnded");
                }
				if (gesture == CommandKind.Drag)
				{
                    gestureListener.Dragged -= OnDragged;
                    this.eventLog.Unregister("OnDragged");
                }
				if (gesture == CommandKind.WheelDrag)
				{
                    gestureListener.PointerDown -= OnPointerDown;
                    this.eventLog.Unregister("OnPointerDown");
                }
                if (gesture == CommandKind.Dragout)
                {
                    gestureListener.GestureReleased -= OnGestureReleased;
                    this.eventLog.Unregister("OnGestureReleased");
                }
            }

        }

        /// <summary>
        /// Each handler re-raises the listener's event with the widget as sender; a confirmed
        /// single tap also raises Activated.
        /// </summary>
        private void OnSingleTapped(object sender, EventArgs e) {

            if (SingleTapped != null)
                SingleTapped(this, new EventArgs());
            if (Activated != null)
                Activated(this, new EventArgs());
        }

        private void OnDoubleTapped(object sender, EventArgs e) {

            if (DoubleTapped != null)
                DoubleTapped(this, new EventArgs());
        }

        /// <summary>
        /// RightClicked carries no position; it always reports 0, 0.
        /// </summary>
        private void OnLongPressed(object sender, EventArgs e) {

            if (LongPressed != null)
                LongPressed(this, new EventArgs());
            if (RightClicked != null)
                RightClicked(this, new InputEventArgs(0, 0));
        }

        /// <summary>
        /// The coordinates are the raw screen values captured in the listener's OnDown.
        /// </summary>
        private void OnTouchDown(object sender, InputEventArgs e) {

            if (TouchDown != null)
                TouchDown(this, new InputEventArgs(e.X, e.Y));
            if (Touched != null)
                Touched(this, new EventArgs());
        }

        private void OnScrolled(object sender, InputEventArgs e) {

            if (Scrolled != null)
                Scrolled(this, new InputEventArgs(e.X, e.Y));
        }

        /// <summary>
        /// An end of gesture also raises LeftClicked.
        /// </summary>
        private void OnGestureEnded(object sender, EventArgs e) {

            if (GestureEnded != null)
                GestureEnded(this, new EventArgs());
            if (LeftClicked != null)
                LeftClicked(this, new EventArgs());
        }

        /// <summary>
        /// The drag arguments are copied, with Item set to this widget so handlers can tell which
        /// widget moved.
        /// </summary>
        private void OnDragged(object sender, DragEventArgs e) {

            if (Dragged != null)
                Dragged(this, new DragEventArgs(e.DeltaX, e.DeltaY, e.Factor) { Item = this, Position = e.Position });
            if (Moved != null)
                Moved(this, new EventArgs());
        }

        private void OnPointerDown(object sender, PointerEventArgs e) {

            if (PointerDown != null)
                PointerDown(this, new PointerEventArgs(e.X, e.Y));
        }

        private void OnGestureReleased(object sender, EventArgs e) {

            if (GestureReleased != null)
                GestureReleased(this, new EventArgs());
        }

		#endregion


        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Only the disposing path touches other objects; the finalizer path just sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    // RefreshAll runs before the view is released, and the log is dumped
                    // afterwards so it includes any unregistrations.
                    RefreshAll ();
                    ConsoleLogger.Release(eventLog.Dump());
                    this.nativeView.Dispose();
                    // With nativeView null, the null-checked setters return early and View returns
                    // null.
                    nativeView = null;
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        ~HybridViewBase()
        {
            Dispose(false);
        }

        #endregion


        #region IShape

        // The widget as a shape, through its own members: position, size and bounds.
        public string Title { get; set; }
        public string Caption { get; set; }
        public virtual string Tooltip { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Reading gives null when Parent is not an IShape; writing stores null when the value is
        /// not a Container.
        /// </summary>
        IShape IShape.Parent {
            get { return Parent as IShape; }
            set { Parent = value as Container; }
        }

        public void MoveTo(double x, double y) {
            SetPosition(x, y);
        }

        public void SetBounds(LayoutFrame frame) {
            SetBounds(frame.Position.Width, frame.Position.Height, frame.Size.X, frame.Size.Y);
        }

        public void Scale(double x, double y, double width, double height) {
            SetBounds(x, y, width, height);
        }

        public virtual void Reset() {
        }

        /// <summary>
        /// The edges map onto the widget's own position and size: setting Right or Bottom changes
        /// only the size, so Right = 150 with X = 100 sets Width to 50.
        /// </summary>
        public double Left { get { return X; } set { X = value; } }
        public double Top { get { return Y; } set { Y = value; } }
        public double Right { get { return X + Width; } set { Width = value - X; } }
        public double Bottom { get { return Y + Height; } set { Height = value - Y; } }

        public FlagKind Fill { get; set; }
        public Coordinates Stroke { get; set; }
        public double LineWidth { get; set; }
        public bool IsSelected { get; set; }

        public void SetRectangle(double x, double y, double width, double height) {
            SetBounds(x, y, width, height);
        }

        public void ApplyStyle(DirectionKind kind) {
        }

        public void ApplyTheme(LevelKind kind) {
        }

        public void Arrange(double x, double y, double width, double height) {
            SetBounds(x, y, width, height);
        }

        public void Arrange(LayoutFrame frame) {
            SetBounds(frame);
        }

        /// <summary>
        /// Steps are only collected here; no member shown reads them.
        /// </summary>
        private readonly System.Collections.Generic.List<Step> steps = new System.Collections.Generic.List<Step>();

        public void AddStep(Step step) {
            steps.Add(step);
        }

        /// <summary>
        /// List.Remove drops only the first matching step and ignores one that is absent.
        /// </summary>
        public void RemoveStep(Step step) {
            steps.Remove(step);
        }

        /// <summary>
        /// A null list makes AddRange throw ArgumentNullException; duplicates are kept.
        /// </summary>
        public void AddSteps(System.Collections.Generic.List<Step> steps) {
            this.steps.AddRange(steps);
        }

        public void Clear() {
            steps.Clear();
        }

        #endregion

        #region Imagen

        /// <summary>
        /// Reloads what the widget shows; a widget with content overrides it.
        /// </summary>
        public virtual void Refresh() {
        }

        /// <summary>
        /// Lays the widget out again after its sizes changed; a widget with parts overrides it.
        /// </summary>
        public virtual void OnResize() {
        }

        /// <summary>
        /// Turns the widget to a horizontal or vertical placement; a widget with an orientation overrides it.
        /// </summary>
        public virtual void SetOrientation(InputEvent orientation) {
        }

        /// <summary>
        /// Styles the widget's fill and its border from an effect; a widget with a background overrides them.
        /// </summary>
        public virtual void ApplyFill(Effect effect, bool animate) {
        }

        public virtual void ApplyCorners(Effect effect, bool animate) {
        }

        /// <summary>
        /// Sizes the widget to what it shows; a widget whose size follows its content overrides it.
        /// </summary>
        public virtual void UpdateViewport() {
        }

        /// <summary>
        /// The widget's text; a widget that shows it overrides it.
        /// </summary>
        public virtual string Text { get; set; }

        /// <summary>
        /// Called when the look of the app (its design) changes; a widget that follows it overrides it.
        /// </summary>
        public virtual void OnDesignModeChanged() {
        }

        /// <summary>
        /// Shows only the given rectangle of the widget, in its own coordinates.
        /// </summary>
        public void SetClip(double x, double y, double width, double height) {
            if (this.nativeView == null)
                return;
            // The rectangle is given as edges, each truncated to int, so SetClip(10, 5, 100, 50)
            // clips to left 10, top 5, right 110, bottom 55.
            this.nativeView.ClipBounds = new Android.Graphics.Rect((int)x, (int)y, (int)(x + width), (int)(y + height));
        }

        /// <summary>
        /// Margins kept free inside the widget, and the flips of its picture; FlipLocked keeps the
        /// flips as they are.
        /// </summary>
        public double MarginX { get; set; }
        public double MarginY { get; set; }
        public bool FlipLocked { get; set; }
        public bool FlipRight { get; set; }
        public bool FlipLeft { get; set; }
        public bool FlipUpsideDown { get; set; }
        public bool KeepAspectRatio { get; set; }
        public bool ClipToBounds { get; set; }

        #endregion


        /// <summary>
        /// Manejar eventos de dragging y touch
        /// </summary>
        private class TouchGestureListener : Java.Lang.Object, View.IOnTouchListener, GestureDetector.IOnGestureListener, GestureDetector.IOnDoubleTapListener
        {
            /// <summary>
            /// Raw screen position of the last down or drag step; OnScroll measures each drag delta
            /// from it.
            /// </summary>
            private System.Drawing.PointF lastPoint;

            public event EventHandler<EventArgs> SingleTapped, DoubleTapped, LongPressed, GestureReleased, GestureEnded;
            public event EventHandler<InputEventArgs> TouchDown, Scrolled;
            public event EventHandler<DragEventArgs> Dragged;
            public event EventHandler<PointerEventArgs> PointerDown;
            public string elementName;

            private GestureDetector gestureDetector;
            /// <summary>
            /// Passing this makes the detector call back into the gesture methods, and since the
            /// class also implements IOnDoubleTapListener, Android's detector delivers double-tap
            /// callbacks to it as well.
            /// </summary>
            public TouchGestureListener()
            {
                gestureDetector = new GestureDetector(this);
            }

            /// <summary>
            /// Every touch event goes to the detector first; an Up, Cancel or Outside it does not
            /// handle, such as the end of a slow drag, still raises GestureReleased then
            /// GestureEnded here.
            /// </summary>
            public bool OnTouch(View view, MotionEvent e)
            {
                bool a = gestureDetector.OnTouchEvent(e);
                if (!a)
                {
                    if (e.Action == MotionEventActions.Up ||
                        e.Action == MotionEventActions.Cancel ||
                        e.Action == MotionEventActions.Outside)
                    {
                        if (GestureReleased != null)
                            GestureReleased(this, new EventArgs());

                        if (GestureEnded != null)
                            GestureEnded(this, new EventArgs());
                    }
                }
                // Returning the detector's result lets the view keep receiving the gesture, since
                // OnDown always reports the down as handled.
                return a;
            }

            #region GestureDetector.IOnGestureListener

            /// <summary>
            /// Raw coordinates are used so deltas stay in screen space even when a handler moves
            /// this view during a drag.
            /// </summary>
            public bool OnDown(MotionEvent e)
            {
                lastPoint = new System.Drawing.PointF(e.RawX, e.RawY);
                if (PointerDown != null)
                    PointerDown(this, new PointerEventArgs(lastPoint.X, lastPoint.Y));
                if (TouchDown != null)
                    TouchDown(this, new InputEventArgs(lastPoint.X, lastPoint.Y));
                return true;
            }

            /// <summary>
            /// A fling raises the same release and end pair as the unhandled Up in OnTouch, and
            /// returning true keeps OnTouch from raising it again.
            /// </summary>
            public bool OnFling(MotionEvent first, MotionEvent second, float velocityX, float velocityY)
            {
                if (GestureReleased != null)
                    GestureReleased(this, new EventArgs());
                if (GestureEnded != null)
                    GestureEnded(this, new EventArgs());
                return true;
            }

            public void OnLongPress(MotionEvent e)
            {

                if (LongPressed != null)
                    LongPressed(this, new EventArgs());
            }

            /// <summary>
            /// Deltas come from raw positions rather than distanceX and distanceY, and lastPoint is
            /// updated only while Dragged or Scrolled has a subscriber.
            /// </summary>
            public bool OnScroll(MotionEvent first, MotionEvent second, float distanceX, float distanceY)
            {
                if (Dragged != null || Scrolled != null)
                {
                    float x = second.RawX;
                    float y = second.RawY;

                    // From a down at 100, 200 to a move at 130, 190 this gives dx 30 and dy -10,
                    // and lastPoint becomes 130, 190 for the next step.
                    float dx = x - lastPoint.X, dy = y - lastPoint.Y;
                    lastPoint.X = x; lastPoint.Y = y;

                    if (Dragged != null)
                        Dragged(this, new DragEventArgs(dx, dy, 1) { Position = new Point(x, y) });
                    if (Scrolled != null)
                        Scrolled(this, new InputEventArgs(lastPoint.X, lastPoint.Y));
                }
                return true;
            }

            public void OnShowPress(MotionEvent e)
            {
            }

            /// <summary>
            /// The first Up of a tap raises release and end before any single or double tap is
            /// confirmed; returning true stops OnTouch from raising them twice.
            /// </summary>
            public bool OnSingleTapUp(MotionEvent e)
            {
                if (GestureReleased != null)
                    GestureReleased(this, new EventArgs());

                if (GestureEnded != null)
                    GestureEnded(this, new EventArgs());
                return true;
            }
            #endregion

            /// <summary>
            /// Raised on the second down of a double tap.
            /// </summary>
            public bool OnDoubleTap(MotionEvent e)
            {
                if (DoubleTapped != null)
                    DoubleTapped(this, new EventArgs());
                return true;
            }

            /// <summary>
            /// Returning true marks every event inside a double tap as handled.
            /// </summary>
            public bool OnDoubleTapEvent(MotionEvent e)
            {
                return true;
            }

            /// <summary>
            /// The detector calls this only after the double-tap timeout passes with no second tap,
            /// so SingleTapped arrives later than release and end.
            /// </summary>
            public bool OnSingleTapConfirmed(MotionEvent e)
            {
                if (SingleTapped != null)
                    SingleTapped(this, new EventArgs());
                return true;
            }
        }
	}
}
