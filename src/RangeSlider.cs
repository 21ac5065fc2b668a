using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Content;

using Android.Graphics;

namespace DalraVel
{
	/// <summary>
	/// Slider drawn as a filled start bar and an empty end bar that share one boundary; dragging on
	/// the track moves that boundary, and the value is read back from the start bar's length.
	/// </summary>
	public class RangeSlider : ContainerFrame
    {
        private EventLog eventLog;
        #region Fields
        #region Readonly
        private object context;
        private BorderedFrame background;
        private ArcOptions options;
        private double trackLength;
        private double barThickness;
        private double thumbSize;
        private ContainerFrame track;
        private BorderedFrame startBar;
        private BorderedFrame startEdge;
        private BorderedFrame endBar;
        private BorderedFrame endEdge;
        private Brush2 startPaint;
        private Brush2 endPaint;
        private ImageCell icon;
        private ContainerFrame labelFrame;
        private ShadowedTextLabel valueLabel;
        private Point dragOrigin;
        private Point dragPosition;
        #endregion
        private bool disposed;
        #endregion
        #region Properties
        #region Private
        /// <summary>
        /// Thickness of the bar drawn at the boundary: a fraction of bcf when rmb is set, otherwise
        /// a fixed 3.
        /// </summary>
        private double EdgeSize
        {
            get
            {
                if (options.rmb)
                {
                    return ContentLoaders.bcf / 15.0;
                }
                else
                {
                    return 3;
                }
            }
        }
        private int ColorLevel
        {
            get
            {
                return options.ColorIndex;
            }
        }
        private double LabelTextSize
        {
            get
            {
                return ContentLoaders.bcf / 4.5;
            }
        }
        #endregion
        #region Public
        /// <summary>
        /// When rmb is set the length comes from ContentLoaders and the setter is refused;
        /// otherwise a stored zero falls back to ghbn on first read, so zero can never be kept as a
        /// length.
        /// </summary>
        public double TrackLength
        {
            get
            {
                if (options.rmb)
                {

                    if (options.Mode == FlipMode.agTxtTime)
                    {
                        return ContentLoaders.ddbn;
                    }
                    else
                    {
                        return ContentLoaders.ghbn;
                    }
                }
                else
                {
                    if (trackLength == 0)
                    {
                        trackLength = ContentLoaders.ghbn;
                    }
                    return trackLength;
                }
            }

            set
            {
                // Refused under rmb because the getter would ignore any stored value anyway.
                if (options.rmb) { ConsoleLogger.lbdm("rhln (fmqm.qdbn)"); return; }
                trackLength = value;
                UpdateLayout();
            }
        }
        /// <summary>
        /// Under rmb the thickness follows from bcf and ThumbSize, so the setter is refused, and
        /// setting ThumbSize has no effect on it there.
        /// </summary>
        public double BarThickness
        {
            get
            {
                if (options.rmb)
                {
                    return ContentLoaders.bcf / 2.0 - ThumbSize;
                }
                else
                {
                    return barThickness;
                }
            }
            set
            {
                if (options.rmb) { ConsoleLogger.lbdm("rhln (fmqm.rcbn)"); return; }
                barThickness = value;
            }
        }
        public double ThumbSize
        {
            get
            {
                if (options.rmb)
                {
                    return 3;
                }
                else
                {
                    return thumbSize;
                }
            }

            set
            {
                thumbSize = value;
            }
        }
        /// <summary>
        /// Write-only; the edge is recoloured with its bar so the two never show different colours.
        /// </summary>
        public Brush2 StartPaint
        {
            set
            {
                startPaint = value;
                startBar.SetFillColor(ContentLoaders.Tint(value, 0));
                if (startEdge != null) { startEdge.SetFillColor(ContentLoaders.Tint(value, 0)); }
            }
        }
        public Brush2 EndPaint
        {
            set
            {
                endPaint = value;
                endBar.SetFillColor(ContentLoaders.Tint(value, 0));
                if (endEdge != null) { endEdge.SetFillColor(ContentLoaders.Tint(value, 0)); }
            }
        }
        public ArcOptions Settings
        {
            get { return options; }
        }
        public double MinimumValue
        {
            get { return options.Minimum; }
            set { options.Minimum = value; }
        }
        public double MaximumValue
        {
            get { return options.Maximum; }
            set { options.Maximum = value; }
        }
        public double Value
        {
            get { return options.Value; }
            set { options.Value = value; }
        }
        /// <summary>
        /// Stored in rql only; the value label shows the formatted Value, not this text.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;

            }
        }
        #endregion
        #endregion
        #region Events
        public event EventHandler<ModeEventArgs> ValueChanged;
        public event EventHandler<EventArgs> DragStarted;
        public event EventHandler<EventArgs> DragEnded;
        public event EventHandler<EventArgs> Clicked;
        public event EventHandler<EventArgs> Entered;
        public event EventHandler<EventArgs> Left;
        #endregion
        #region Constructors
        public RangeSlider(ArcOptions settings, object hostContext)
            : base(hostContext)
        {
               eventLog = new EventLog();
            // A null settings is only logged; every later member reads options, so the slider
            // cannot work without it.
            if ((object)settings == null) { ConsoleLogger.lbdm("bhln:fmqm:mdbn"); }
            context = hostContext;
            options = settings;
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Must run before UpdateLayout or any drag, because those use the child frames created
        /// here.
        /// </summary>
        public void InitializeParts()
        {
            if (options.fdnm == false)
            {
                background = new BorderedFrame(context);
                background.DebugName = "rn";
                background.Enabled = false;
                AddChild(background);
            }

            track = new ContainerFrame(context);
            track.DebugName = "phbn";
            track.SetBackgroundColor4(NamedColor.agRectan);

            // bqdp must return at least two brushes; the first fills the start bar and the second
            // the end bar.
            List<Brush2> b = Brush2.Shades(ContentLoaders.ffpn);
            startPaint = b[0];
            endPaint = b[1];

            startBar = new BorderedFrame(context);
            startBar.DebugName = "pglp";
            startBar.Enabled = false;
            startBar.SetFillColor(ContentLoaders.Tint(startPaint));

            startEdge = new BorderedFrame(context);
            startEdge.DebugName = "nglp";
            startEdge.Enabled = false;
            startEdge.SetFillColor(ContentLoaders.Tint(startPaint));

            endBar = new BorderedFrame(context);
            endBar.DebugName = "fblm";
            endBar.Enabled = false;
            endBar.SetFillColor(ContentLoaders.Tint(endPaint));

            endEdge = new BorderedFrame(context);
            endEdge.DebugName = "dblm";
            endEdge.Enabled = false;
            endEdge.SetFillColor(ContentLoaders.Tint(endPaint));

            if (options.mfrn)
            {
                FormatSpec yeu = ContentLoaders.bfnp(options.Mode);
                // qhdp means there is no icon for this format, so none is added.
                if (yeu != FormatSpec.qhdp)
                {
                    icon = new ImageCell(context, ContentLoaders.IconPath(yeu.ToString()), ContentLoaders.bcf / 2, ContentLoaders.bcf / 2);
                    icon.ApplySource();
                    icon.DebugName = "mdp";
                    icon.Enabled = false;
                    AddChild(icon);

                }
            }


            labelFrame = new ContainerFrame(context);
            labelFrame.DebugName = "gdp";
            labelFrame.Enabled = false;
            labelFrame.SetBackgroundColor4(NamedColor.agRectan);

            valueLabel = new ShadowedTextLabel(context);
            valueLabel.DebugName = "ldp";
            valueLabel.Enabled = false;
            valueLabel.SetTextColor(ColorConverter.GetColor(NamedColor.agWhite));
            valueLabel.SetTextSize(LabelTextSize);

            // The label needs text before orientation and layout size it.
            UpdateValueText();

            valueLabel.SetGravity(TextAlignment.agInside);
            labelFrame.AddChild(valueLabel);

            AddChild(labelFrame);

            InputEvent hpgn = options.Orientation;
            // With no orientation given, it is worked out from the item direction: left-to-right
            // and right-to-left give horizontal, anything else vertical.
            if (hpgn == InputEvent.agNone)
            {
                if (options.Kind == ItemKind2.agLeftToRight || options.Kind == ItemKind2.agRightToLeft)
                {
                    hpgn = InputEvent.agHorizontal;
                }
                else
                {
                    hpgn = InputEvent.agVertical;
                }
            }
            else
            {
                // Cleared so that SetOrientation does not see the same value and return early;
                // otherwise the layout would never run.
                options.Orientation = InputEvent.agNone;
            }
            SetOrientation(hpgn);

            ApplyFill(ContentLoaders.fmf, true);
            ApplyCorners(ContentLoaders.hrf, true);

            Text = options.gcmn;

            // Children are added in this order to give their stacking: the bars first, then their
            // edges, then the track on top, so the track receives the touches.
            AddChild(endBar);
            AddChild(startBar);
            AddChild(endEdge);
            AddChild(startEdge);
            AddChild(track);

            SubscribeEvents();
        }

        /// <summary>
        /// Clamps Value, then sizes both bars in proportion. For example, with TrackLength 200, Min
        /// 0, Max 100 and Value 25, the start bar is 50 and the end bar is 150.
        /// </summary>
        public void UpdateLayout()
        {
            if (Value < MinimumValue)
            {
                Value = MinimumValue;
            }
            if (Value > MaximumValue)
            {
                Value = MaximumValue;
            }

            double a = ContentLoaders.bcf / 2.0;
            double res = TrackLength + ThumbSize * 2.0;

            // Divides by Max minus Min, so equal bounds give NaN or infinity; Math.Min caps the
            // result at the track length.
            double g = Math.Min(TrackLength, (res - ThumbSize * 2.0) * (Value - MinimumValue) / (MaximumValue - MinimumValue));
            double v = Math.Max(0, res - ThumbSize * 2.0 - g);

            Size size;

            Size dropDown;
            Size locate;

            if (options.Orientation == InputEvent.agHorizontal)
            {
                double d = BarThickness;
                double e = EdgeSize;
                double o = ThumbSize;

                startBar.SetBounds(ThumbSize, o, g, e);
                endBar.SetBounds(ThumbSize + g, o, v, e);

                track.SetBounds(ThumbSize, o, g + v, d);

                if (icon != null)
                {
                    icon.SetPosition(0, a);
                    icon.SetSize(a, a);
                }

                size = new Size(res, ContentLoaders.bcf);
                dropDown = new Size(size.Width - a, a);
                locate = new Size(dropDown.Width, dropDown.Height);
            }
            else
            {
                double d = BarThickness;
                double e = EdgeSize;
                double o = ThumbSize;

                endBar.SetBounds(o, ThumbSize, e, v);
                startBar.SetBounds(o, ThumbSize + v, e, g);
                track.SetBounds(o, ThumbSize, d, g + v);

                if (icon != null)
                {
                    icon.SetPosition(a, 0);
                    icon.SetSize(a, a);
                }
                size = new Size(ContentLoaders.bcf, res);
                dropDown = new Size(a, size.Height - a);
                locate = new Size(dropDown.Height, dropDown.Width);
            }

            SetSize(size.Width, size.Height);
            // The label is detached while it is resized and reoriented, then added back.
            labelFrame.RemoveChild(valueLabel);
            labelFrame.SetBounds(a, a, dropDown.Width, dropDown.Height);
            valueLabel.SetTextSize(LabelTextSize);
            // Bounds are set while horizontal and only then rotated, so a vertical label gets its
            // swapped size.
            valueLabel.ApplyOrientation(InputEvent.agHorizontal);
            valueLabel.SetBounds(0, 0, locate.Width, locate.Height);
            if (options.Orientation == InputEvent.agVertical)
            {
                valueLabel.ApplyOrientation(InputEvent.agVertical);
            }
            labelFrame.AddChild(valueLabel);

            UpdateEdges();

            if (background != null)
            {
                background.SetBounds(0, 0, Width, Height);
            }

            UpdateValueText();

            State = options.dhfp ? NodeState.agSelect : options.State;
        }
        public override void SetOrientation(InputEvent orientation)
        {
            base.SetOrientation(orientation);
            // Returns when nothing changes; the base call still runs first every time.
            if (options.Orientation == orientation || orientation == InputEvent.agNone) { return; }
            options.Orientation = orientation;
            UpdateLayout();
        }

        /// <summary>
        /// Plain white and gray are applied only when there is no background; with a background,
        /// ApplyFill sets the paints instead.
        /// </summary>
        public void ResetToDefaults()
        {
            if (background == null)
            {
                StartPaint = ColorConverter.GetColor(NamedColor.agWhite);
                EndPaint = ColorConverter.GetColor(NamedColor.agGray);
            }
        }

        public override void ApplyFill(Effect effect, bool apply)
        {
            base.ApplyFill(effect, apply);
            if (background != null)
            {
                background.SetFillColor(ContentLoaders.Tint(effect.Fill.Color, ColorLevel), effect.Opacity);

                // The corner radius grows with nrhm but is capped at dff/10.
                double zoomSlice = Math.Min(ContentLoaders.Scale(effect.Weight) * ContentLoaders.CornerUnit, ContentLoaders.CornerUnit / 10);
                background.SetCornerRadius(zoomSlice, zoomSlice);

                List<Brush2> colors = Brush2.Shades(effect.Fill.Color);
                // The bar paints follow the background colour, so any paints set earlier are
                // replaced.
                StartPaint = colors[0];
                EndPaint = colors[1];
            }
        }

        public override void ApplyCorners(Effect effect, bool apply)
        {
            base.ApplyCorners(effect, apply);
            if (background != null)
            {
                background.SetStrokeColor(ContentLoaders.Tint(effect.Fill.Color), effect.Opacity);

                // The stroke width grows with nrhm but is capped at rrf/3.
                background.SetStrokeWidth(Math.Min(ContentLoaders.Scale(effect.Weight) * ContentLoaders.StrokeUnit, ContentLoaders.StrokeUnit / 3));
            }
        }
        public override void OnDesignModeChanged()
        {
            base.OnDesignModeChanged();
            UpdateLayout();
        }
        #endregion
        #region Private methods
        private void SubscribeEvents()
        {
            // Only the track gets drag gestures; the control itself gets the zoom set.
            track.UpdateAll(new List<CommandKind>() { CommandKind.agContinued, CommandKind.agDragged, CommandKind.agStarted });
            track.PointerDown += OnTrackDragStarted;
            // Each subscription is logged under a key, and UnsubscribeEvents logs the same key
            // when it removes it.
            eventLog.Register("rqm");
            track.Dragged += OnTrackDragged;
            eventLog.Register("cqm");
            track.GestureEnded += OnTrackDragEnded;
            eventLog.Register("dqm");

            UpdateAll(new List<CommandKind>() { CommandKind.agZoomEnded, CommandKind.agZoomStarted, CommandKind.agZoomed });
            PinchStarted += OnClicked;
            eventLog.Register("rmqm");
            Pinched += OnEntered;
            eventLog.Register("dmqm");
            PinchEnded += OnLeft;
            eventLog.Register("cmqm");
        }
        private void UnsubscribeEvents()
        {
            track.PointerDown -= OnTrackDragStarted;
            eventLog.Unregister("rqm");
            track.Dragged -= OnTrackDragged;
            eventLog.Unregister("cqm");
            track.GestureEnded -= OnTrackDragEnded;
            eventLog.Unregister("dqm");

            PinchStarted -= OnClicked;
            eventLog.Unregister("rmqm");
            Pinched -= OnEntered;
            eventLog.Unregister("dmqm");
            PinchEnded -= OnLeft;
            eventLog.Unregister("cmqm");
        }
        private void OnTrackDragStarted(object sender, PointerEventArgs e)
        {
            // The touch point is stored so that later drags can measure how far the finger has
            // moved across the bar.
            dragOrigin = new Point() { X = e.X, Y = e.Y };
            dragPosition = dragOrigin.Clone();

            if (DragStarted != null) { DragStarted(this, new EventArgs()); }
        }
        private void OnTrackDragged(object sender, DragEventArgs e)
        {
            dragPosition.X += e.DeltaX;
            dragPosition.Y += e.DeltaY;
            // The position keeps being tracked even while the slider has no orientation.
            if (options.Orientation == InputEvent.agNone) { return; }

            double drag = 0;
            double distance = 0;
            // Movement along the bar moves the boundary; distance across the bar controls how fine
            // the step is. Vertical drag is negated so that moving up increases the value.
            if (options.Orientation == InputEvent.agHorizontal)
            {
                drag = e.DeltaX;
                distance = Math.Abs(dragOrigin.Y - dragPosition.Y);
            }
            else if (options.Orientation == InputEvent.agVertical)
            {
                drag = -e.DeltaY;
                distance = Math.Abs(dragOrigin.X - dragPosition.X);
            }

            double zoom1 = 1;
            int lsize = ContentLoaders.bcf;
            // The step gets finer as the finger moves away from the bar, in multiples of bcf: full
            // speed within 1, one half up to 1.5, one eighth up to 2, one thirty-second beyond
            // that.
            if (distance <= lsize * 1.0)
            {
                zoom1 = 1;
            }
            else if (distance > lsize * 1.0 && distance <= lsize * 1.5)
            {
                zoom1 /= 2;
            }
            else if (distance > lsize * 1.5 && distance <= lsize * 2)
            {
                zoom1 /= 8;
            }
            else
            {
                zoom1 /= 32;
            }

            MoveBoundary(drag * zoom1);

            double zoom = Value;

            if (options.Orientation == InputEvent.agHorizontal)
            {
                // Reads the value back from the start bar's share of the usable length, the
                // control size minus the two thumb margins.
                zoom = MinimumValue + (MaximumValue - MinimumValue) * startBar.Width / (Width - ThumbSize * 2.0);
            }
            else if (options.Orientation == InputEvent.agVertical)
            {
                zoom = MinimumValue + (MaximumValue - MinimumValue) * startBar.Height / (Height - ThumbSize * 2.0);
            }

            if (zoom < MinimumValue)
            {
                zoom = MinimumValue;
            }
            if (zoom > MaximumValue)
            {
                zoom = MaximumValue;
            }

            // ValueChanged is raised only when the value actually differs, so a drag clamped at an
            // end raises nothing.
            if (zoom != Value)
            {
                Value = zoom;
                UpdateValueText();

                if (ValueChanged != null) { ValueChanged(this, new ModeEventArgs(Value)); }
            }
        }
        private void OnTrackDragEnded(object sender, EventArgs e)
        {
            if (DragEnded != null) { DragEnded(this, new EventArgs()); }
        }
        private void OnClicked(object sender, EventArgs e)
        {
            if (Clicked != null) { Clicked(this, new EventArgs()); }
        }
        private void OnEntered(object sender, EventArgs e)
        {
            if (Entered != null) { Entered(this, new EventArgs()); }
        }
        private void OnLeft(object sender, EventArgs e)
        {
            if (Left != null) { Left(this, new EventArgs()); }
        }
        private void UpdateValueText()
        {
            if (options.bfrn)
            {
                if (options.Mode == FlipMode.agTxtTime)
                {
                    // The time format wraps past 24 hours; only hours, minutes and seconds are
                    // shown.
                    valueLabel.Text = TimeSpan.FromMilliseconds(Value).ToString("hh\\:mm\\:ss");
                }
                else if (options.Mode == FlipMode.agTxtTimeSpan)
                {
                    // The sign is added by hand because the TimeSpan custom format leaves out a
                    // minus sign.
                    string z = Value < 0 ? "-" : "";
                    valueLabel.Text = z + TimeSpan.FromMilliseconds(Value).ToString("ss\\.fff");
                }
                else if (options.Mode == FlipMode.agTxtPercentage)
                {
                    valueLabel.Text = Value.ToString("##0.00") + " %";
                }
                else if (options.Mode == FlipMode.agTxtInteger)
                {
                    valueLabel.Text = Value.ToString("##0");
                }
                else
                {
                    valueLabel.Text = Value.ToString("0.00");
                }
            }

        }
        /// <summary>
        /// Each edge is EdgeSize long, or the bar's length if that is shorter, and sits at the
        /// bar's side that touches the boundary.
        /// </summary>
        private void UpdateEdges()
        {
            if (options.Orientation == InputEvent.agHorizontal)
            {
                if (startEdge != null)
                {
                    double width = startBar.Width < EdgeSize ? startBar.Width : EdgeSize;
                    double left = startBar.X + startBar.Width - width;
                    startEdge.SetBounds(left, startBar.Y, width, track.Height);
                }
                if (endEdge != null)
                {
                    double width = endBar.Width < EdgeSize ? endBar.Width : EdgeSize;
                    endEdge.SetBounds(endBar.X, endBar.Y, width, track.Height);
                }
            }
            else
            {
                if (endEdge != null)
                {
                    double height = endBar.Height < EdgeSize ? endBar.Height : EdgeSize;
                    double top = endBar.Y + endBar.Height - height;
                    endEdge.SetBounds(endBar.X, top, track.Width, height);
                }
                if (startEdge != null)
                {
                    double height = startBar.Height < EdgeSize ? startBar.Height : EdgeSize;
                    startEdge.SetBounds(startBar.X, startBar.Y, track.Width, height);
                }
            }
        }
        /// <summary>
        /// Moves the boundary by delta while keeping both bars within the usable length, so the two
        /// bars always add up to exactly that length.
        /// </summary>
        private void MoveBoundary(double delta)
        {
            if (options.Orientation == InputEvent.agHorizontal)
            {
                double ltr = Width - ThumbSize * 2;
                double w = startBar.Width + delta;
                if (w < 0)
                {
                    w = 0;
                }
                else if (w > ltr)
                {
                    w = ltr;
                }
                double h = ltr - w;
                if (h < 0)
                {
                    h = 0;
                }
                else if (h > ltr)
                {
                    h = ltr;
                }
                startBar.SetBounds(startBar.X, startBar.Y, w, startBar.Height);
                endBar.SetBounds(startBar.X + w, endBar.Y, h, endBar.Height);
            }
            else if (options.Orientation == InputEvent.agVertical)
            {
                double ltr = Height - ThumbSize * 2;
                double h = startBar.Height + delta;
                if (h < 0)
                {
                    h = 0;
                }
                else if (h > ltr)
                {
                    h = ltr;
                }
                double w = ltr - h;
                if (w < 0)
                {
                    w = 0;
                }
                else if (w > ltr)
                {
                    w = ltr;
                }
                endBar.SetBounds(endBar.X, endBar.Y, endBar.Width, w);
                // The start bar is placed right after the end bar, so in vertical mode it grows
                // upward from the bottom.
                startBar.SetBounds(startBar.X, endBar.Y + w, startBar.Width, h);
            }
            UpdateEdges();
        }
        #endregion
        #region IDisposable Members
        protected override void Dispose(bool disposing)
        {
            // Guards against a second dispose; disposed is set even when disposing is false.
            if (disposed) { return; }
            if (disposing)
            {
                // Handlers are removed before the children are disposed.
                UnsubscribeEvents();
                    ConsoleLogger.Release(eventLog.Dump());

                if (background != null)
                {
                    RemoveChild(background);
                    background.Dispose();
                }
                RemoveChild(track);
                RemoveChild(startBar);
                RemoveChild(endBar);
                track.Dispose();
                startBar.Dispose();
                endBar.Dispose();
                if (endEdge != null)
                {
                    RemoveChild(endEdge);
                    endEdge.Dispose();
                }
                if (startEdge != null)
                {
                    RemoveChild(startEdge);
                    startEdge.Dispose();
                }
                if (icon != null)
                {
                    RemoveChild(icon);
                    icon.Dispose();
                }
                labelFrame.RemoveChild(valueLabel);
                valueLabel.Dispose();
                RemoveChild(labelFrame);
                labelFrame.Dispose();
            }
            disposed = true;
            base.Dispose(disposing);
        }
        #endregion
    }
}
