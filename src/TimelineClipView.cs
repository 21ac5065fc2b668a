/*
 * Shows one timeline clip as a small panel: its number and time range on a header row with its
 * text beneath, each in a shadowed label inside a transparent container, plus a thin bar along the
 * bottom in Overlay mode. The constructor only stores its inputs, so BuildTracks must run before
 * any other member: it creates the children, applies sizes, fonts, colours and shadows, then
 * measures, arranges and hooks up input. Layout has two phases: MeasureLabels fills cached sizes
 * from the host viewport and font size, and ArrangeLabels places the children from those caches,
 * so RefreshLayout runs them in that order. SetClip passes in changes to the current clip, and
 * taps, presses and moves on the labels are raised again as the view's own Changed, Clicked and
 * Dragged events.
 */
using System;
using System.Collections.Generic;

namespace DalraVel
{
    /// <summary>
    /// The children (container, three labels and, in Overlay mode only, the overlay) exist only
    /// after BuildTracks, and Dispose expects them to be there.
    /// </summary>
    public class TimelineClipView : ContainerFrame, ITimelineHost, IDisposable
    {
        /// <summary>
        /// Records each handler added or removed by its name; its dump is logged when the view is
        /// disposed.
        /// </summary>
        EventLog eventLog;
        object context;
        /// <summary>
        /// The clip this view displays; in Selection mode SetClip replaces it with a copy of the
        /// active node or clears it, and every text and size falls back to empty or zero while it
        /// is null.
        /// </summary>
        NodeInfo clip;
        /// <summary>
        /// The current clip, received through SetClip in any mode other than Selection and compared
        /// with clip by Id to pick this view's overlay and shadow.
        /// </summary>
        NodeInfo activeClip;
        string title;
        ViewOptions settings;
        ContainerFrame container;
        ShadowedTextLabel numberLabel;
        ShadowedTextLabel timeLabel;
        ShadowedTextLabel textLabel;
        ContainerFrame overlay;
        /// <summary>
        /// Sizes cached by MeasureLabels, each including twice the label's shadow offset, and read
        /// by ArrangeLabels, ApplyAlignmentOffset and the overlay layout.
        /// </summary>
        Size numberSize;
        Size timeSize;
        Size textSize;
        Size totalSize;
        public bool IsVisible;
        public bool IsEnabled;
        bool disposed;
        public event EventHandler<EventArgs> Changed;
        public event EventHandler<EventArgs> Clicked;
        public event EventHandler<EventArgs> Dragged;
        /// <summary>
        /// Width of the host viewport, or 0 when there is no host or viewport, in which case every
        /// label is measured against a negative width.
        /// </summary>
        double AvailableWidth
        {
            get
            {
                double result = 0.0;
                if (settings.Host != null && settings.Host.Viewport != null)
                {
                    result = settings.Host.Viewport.Size.Width;
                }
                return result;
            }
        }
        double AvailableHeight
        {
            get
            {
                double result = 0.0;
                if (settings.Host != null && settings.Host.Viewport != null)
                {
                    result = settings.Host.Viewport.Size.Height;
                }
                return result;
            }
        }
        /// <summary>
        /// Every text size and gap scales with the font size, so FontSize 20 gives a spacing of 2
        /// and text sizes of 14 for the number, 10 for the time and 20 for the text.
        /// </summary>
        double Spacing
        {
            get
            {
                return settings.FontSize / 10.0;
            }
        }
        double NumberTextSize
        {
            get
            {
                return settings.FontSize * 0.7;
            }
        }
        double TimeTextSize
        {
            get
            {
                return settings.FontSize * 0.5;
            }
        }
        double LabelTextSize
        {
            get
            {
                return settings.FontSize * 1.0;
            }
        }
        /// <summary>
        /// Fixed thickness of the overlay bar, which ArrangeOverlayAt lays along the bottom edge of
        /// the measured panel.
        /// </summary>
        double OverlayHeight
        {
            get
            {
                return 2;
            }
        }
        public NodeInfo Clip
        {
            get
            {
                return clip;
            }
        }
        public ViewOptions Settings
        {
            get
            {
                return settings;
            }
        }
        /// <summary>
        /// Only stores its arguments; no child exists until BuildTracks is called.
        /// </summary>
        public TimelineClipView(string title, NodeInfo clip, ViewOptions settings, object context) : base(context)
        {
            eventLog = new EventLog();
            this.title = title;
            this.context = context;
            this.clip = clip;
            this.settings = settings;
        }
        public void BuildTracks()
        {
            Title = title;
            DebugName = nameof(TimelineClipView);
            SetBackgroundColor4(NamedColor.Transparent);
            container = new ContainerFrame(context);
            container.Title = title;
            container.DebugName = nameof(container);
            container.SetBackgroundColor4(NamedColor.Transparent);
            numberLabel = new ShadowedTextLabel(context);
            numberLabel.ShadowEnabled = true;
            numberLabel.Title = title;
            numberLabel.DebugName = nameof(numberLabel);
            numberLabel.ApplyConstraint(LabelStyle.Normal);
            numberLabel.SetGravity(TextAlignment.Left);
            numberLabel.SetFontStyle(Alignment2.Start);
            numberLabel.Enabled = true;
            timeLabel = new ShadowedTextLabel(context);
            timeLabel.ShadowEnabled = true;
            timeLabel.Title = title;
            timeLabel.DebugName = nameof(timeLabel);
            timeLabel.ApplyConstraint(LabelStyle.Normal);
            timeLabel.SetGravity(TextAlignment.Left);
            timeLabel.SetFontStyle(Alignment2.Start);
            timeLabel.Enabled = true;
            textLabel = new ShadowedTextLabel(context);
            textLabel.ShadowEnabled = true;
            textLabel.Title = title;
            textLabel.DebugName = nameof(textLabel);
            textLabel.ApplyConstraint(LabelStyle.Normal);
            textLabel.SetGravity(TextAlignment.Left);
            textLabel.SetFontStyle(Alignment2.Start);
            textLabel.Enabled = true;
            // The overlay is created only in Overlay mode, so every later use of it is guarded by
            // the same mode test.
            if (settings.Mode == LayoutMode.Overlay)
            {
                overlay = new ContainerFrame(context);
                overlay.Title = title;
                overlay.DebugName = nameof(overlay);
            }
            container.AddChild(numberLabel);
            container.AddChild(timeLabel);
            container.AddChild(textLabel);
            AddChild(container);
            if (settings.Mode == LayoutMode.Overlay)
            {
                AddChild(overlay);
            }
            // Colours, shadows and texts are applied before MeasureLabels because measuring reads
            // each label's current text, size and font; ApplyTrackAlignment then calls
            // ArrangeLabels on the fresh sizes.
            ApplyZOrder();
            ApplyTimeRange();
            UpdateClipLayout();
            UpdateTexts(false);
            ApplyTrackSizes(false);
            ApplyTrackMargins(false);
            ApplyTrackFlags(false);
            MeasureLabels();
            ApplyTrackAlignment();
            SubscribeEvents();
        }
        /// <summary>
        /// In Selection mode this view follows the active node: an active node with a different Id
        /// replaces clip with a copy, an inactive node clears it, and only a real change redraws
        /// the texts and layout. In any other mode the node becomes activeClip and only the overlay
        /// and shadows are redone.
        /// </summary>
        public void SetClip(NodeInfo node)
        {
            if (settings.Mode == LayoutMode.Selection)
            {
                bool changed = false;
                if (node.IsActive)
                {
                    if (clip == null || clip.Id != node.Id)
                    {
                        clip = node.Clone();
                        changed = true;
                    }
                }
                else if (clip != null)
                {
                    clip = null;
                    changed = true;
                }
                if (changed)
                {
                    UpdateTexts(true);
                    // UpdateTexts(true) also measures and arranges, so nothing else is needed
                    // here.
                    return;
                }
            }
            else
            {
                activeClip = node.Clone();
                UpdateClipLayout();
            }
        }
        /// <summary>
        /// Pass false while building, when MeasureLabels runs afterwards anyway; pass true later so
        /// the new text sizes are measured and arranged at once.
        /// </summary>
        public void ApplyTrackSizes(bool refresh)
        {
            numberLabel.SetTextSize(NumberTextSize);
            timeLabel.SetTextSize(TimeTextSize);
            textLabel.SetTextSize(LabelTextSize);
            if (refresh)
            {
                RefreshLayout();
            }
        }
        /// <summary>
        /// Despite its name, this sets the font asset on all three labels; a font change alters
        /// measured sizes, hence the optional refresh.
        /// </summary>
        public void ApplyTrackMargins(bool refresh)
        {
            numberLabel.SetFontAsset(settings.FontAsset);
            timeLabel.SetFontAsset(settings.FontAsset);
            textLabel.SetFontAsset(settings.FontAsset);
            if (refresh)
            {
                RefreshLayout();
            }
        }
        /// <summary>
        /// Only the text label takes the configured gravity; the header labels stay left-aligned
        /// and are shifted as a group by ApplyAlignmentOffset during ArrangeLabels.
        /// </summary>
        public void ApplyTrackAlignment()
        {
            TextAlignment alignment = settings.LabelAlignment;
            textLabel.SetGravity(alignment);
            ArrangeLabels();
        }
        public void ApplyTrackFlags(bool refresh)
        {
            numberLabel.Emphasized = settings.EmphasizeNumber;
            timeLabel.Emphasized = settings.EmphasizeTime;
            if (refresh)
            {
                RefreshLayout();
            }
        }
        /// <summary>
        /// Applies the text colour and opacity to all three labels, then redoes shadows and
        /// overlay, since UpdateClipLayout shares the same settings.
        /// </summary>
        public void ApplyTimeRange()
        {
            Brush2 brush = settings.TextColor.Brush;
            double opacity = settings.TextOpacity;
            numberLabel.SetTextColor(brush, opacity);
            timeLabel.SetTextColor(brush, opacity);
            textLabel.SetTextColor(brush, opacity);
            UpdateClipLayout();
        }
        /// <summary>
        /// Selection mode gives the plain shadow colour and no overlay, and other modes apply
        /// nothing. Overlay mode picks from Brush2.Shades: the active clip gets shades[0] for both
        /// overlay and shadow; its neighbours (previous or next while the active clip is inactive,
        /// only previous while it is active) get shades[0] for the overlay and the plain shadow;
        /// every other clip gets shades[1]. With a strength of 0.6 the overlay opacity is 0.3 for
        /// the first two cases and 0.2 otherwise.
        /// </summary>
        public void UpdateClipLayout()
        {
            Brush2 shadow = settings.ShadowColor.Brush;
            double strength = settings.ShadowStrength;
            double overlayOpacity = 0.0;
            bool applyShadow = false;
            bool applyOverlay = false;
            Brush2 shadowBrush = null;
            Brush2 overlayBrush = null;
            if (settings.Mode == LayoutMode.Selection)
            {
                applyShadow = true;
                shadowBrush = shadow;
            }
            else if (settings.Mode == LayoutMode.Overlay)
            {
                List<Brush2> shades = Brush2.Shades(shadow);
                if (activeClip != null && Clip.Id == activeClip.Id)
                {
                    applyOverlay = true;
                    overlayBrush = shades[0];
                    overlayOpacity = strength / 2;
                    applyShadow = true;
                    shadowBrush = shades[0];
                }
                else if (activeClip != null && ((!activeClip.IsActive && (Clip.Id == activeClip.PreviousId || Clip.Id == activeClip.NextId)) || (activeClip.IsActive && Clip.Id == activeClip.PreviousId)))
                {
                    applyOverlay = true;
                    overlayBrush = shades[0];
                    overlayOpacity = strength / 2;
                    applyShadow = true;
                    shadowBrush = shadow;
                }
                else
                {
                    applyOverlay = true;
                    overlayBrush = shades[1];
                    overlayOpacity = strength / 3;
                    applyShadow = true;
                    shadowBrush = shadow;
                }
            }
            if (applyOverlay)
            {
                overlay.SetBackgroundColor2(overlayBrush, overlayOpacity);
            }
            if (applyShadow)
            {
                numberLabel.SetShadow(shadowBrush, strength);
                timeLabel.SetShadow(shadowBrush, strength);
                textLabel.SetShadow(shadowBrush, strength);
            }
        }
        /// <summary>
        /// The overlay sits below the container, and inside the container the text label is drawn
        /// above the time label, which is drawn above the number.
        /// </summary>
        void ApplyZOrder()
        {
            container.ZIndex = 3;
            if (settings.Mode == LayoutMode.Overlay)
            {
                overlay.ZIndex = 2;
            }
            numberLabel.ZIndex = 5;
            timeLabel.ZIndex = 7;
            textLabel.ZIndex = 9;
        }
        /// <summary>
        /// With no clip, all three texts are empty. The time range uses hours and minutes without
        /// padding, two-digit seconds and milliseconds, so 1 h 2 min 3.45 s gives 1:2:03.450.
        /// </summary>
        void UpdateTexts(bool refresh)
        {
            string number = "";
            string times = "";
            string text = "";
            if (clip != null)
            {
                number = string.Format("{0}", clip.Number);
                times = string.Format("{0:h\\:m\\:ss\\.fff} - {1:h\\:m\\:ss\\.fff}", clip.Start, clip.End);
                text = clip.Text;
            }
            numberLabel.Text = number;
            timeLabel.Text = times;
            textLabel.Text = text;
            if (refresh)
            {
                RefreshLayout();
            }
        }
        /// <summary>
        /// Each label is measured with twice its shadow offset taken off the available width, then
        /// that padding is added back to both dimensions; the time label also loses the number's
        /// width, and hidden labels measure as zero. Example: spacing 2, shadow 1, number 30x16,
        /// time 80x12 and text 150x22 give a width of max(30+80+8+2, 150+4+2) = 156 and a height of
        /// min(viewport + 2, 16+22+2) = 40.
        /// </summary>
        void MeasureLabels()
        {
            if (clip != null)
            {
                if (settings.ShowNumber)
                {
                    numberSize = numberLabel.MeasureText(numberLabel.Text, AvailableWidth - numberLabel.ShadowOffset * 2, Double.MaxValue);
                    numberSize.Width += numberLabel.ShadowOffset * 2;
                    numberSize.Height += numberLabel.ShadowOffset * 2;
                }
                else
                {
                    numberSize = new Size();
                }
                if (settings.ShowTime)
                {
                    timeSize = timeLabel.MeasureText(timeLabel.Text, AvailableWidth - numberSize.Width - timeLabel.ShadowOffset * 2, Double.MaxValue);
                    timeSize.Width += timeLabel.ShadowOffset * 2;
                    timeSize.Height += timeLabel.ShadowOffset * 2;
                }
                else
                {
                    timeSize = new Size();
                }
                textSize = textLabel.MeasureText(textLabel.Text, AvailableWidth - textLabel.ShadowOffset * 2, Double.MaxValue);
                textSize.Width += textLabel.ShadowOffset * 2;
                textSize.Height += textLabel.ShadowOffset * 2;
                totalSize = new Size(Math.Max(numberSize.Width + timeSize.Width + Spacing * 4 + textLabel.ShadowOffset * 2, textSize.Width + Spacing * 2 + textLabel.ShadowOffset * 2), Math.Min(AvailableHeight + textLabel.ShadowOffset * 2, Math.Max(numberSize.Height, timeSize.Height) + textSize.Height + textLabel.ShadowOffset * 2));
            }
            else
            {
                numberSize = new Size();
                timeSize = new Size();
                textSize = new Size();
                totalSize = new Size();
            }
        }
        /// <summary>
        /// Uses the sizes from the last MeasureLabels. The number starts at Spacing and the time
        /// follows the number's width plus Spacing; the text goes below the header row, whose
        /// height is that of the visible header labels.
        /// </summary>
        void ArrangeLabels()
        {
            if (clip != null)
            {
                double top = 0.0;
                if (settings.ShowNumber && settings.ShowTime)
                {
                    top = Math.Max(numberSize.Height, timeSize.Height);
                }
                else if (settings.ShowNumber && !settings.ShowTime)
                {
                    top = numberSize.Height;
                }
                else if (!settings.ShowNumber && settings.ShowTime)
                {
                    top = timeSize.Height;
                }
                if (settings.ShowNumber)
                {
                    numberLabel.SetBounds(Spacing, 0, numberSize.Width, numberSize.Height);
                }
                else
                {
                    numberLabel.SetBounds(0, 0, 0, 0);
                }
                if (settings.ShowTime)
                {
                    timeLabel.SetBounds(numberLabel.Width + Spacing, 0, timeSize.Width, timeSize.Height);
                }
                else
                {
                    timeLabel.SetBounds(0, 0, 0, 0);
                }
                textLabel.SetBounds(Spacing, top, textSize.Width, textSize.Height);
                // Hidden labels are measured as zero, so this offset is zero unless the Show flags
                // changed after the last measurement; then the panel is shortened by the header
                // height no longer shown.
                double offset = Math.Max(numberSize.Height, timeSize.Height) - top;
                container.SetSize(totalSize.Width, totalSize.Height - offset);
                container.SetPosition(0, 0);
                SetSize(totalSize.Width, totalSize.Height - offset);
                // Alignment is applied after SetBounds, because it shifts the header labels from
                // their positions at Spacing.
                ApplyAlignmentOffset();
                if (settings.Mode == LayoutMode.Overlay)
                {
                    ArrangeOverlay();
                }
            }
            else
            {
                numberLabel.SetBounds(0, 0, 0, 0);
                timeLabel.SetBounds(0, 0, 0, 0);
                textLabel.SetBounds(0, 0, 0, 0);
                if (settings.Mode == LayoutMode.Overlay)
                {
                    overlay.SetBounds(0, 0, 0, 0);
                }
                container.SetBounds(0, 0, 0, 0);
                SetBounds(0, 0, 0, 0);
            }
        }
        /// <summary>
        /// Only Right and Center move the header row: with a total width of 156 and labels using
        /// 110, Right shifts both by 46 and Center by 23. Left, or a row as wide as the panel,
        /// leaves them where they are.
        /// </summary>
        void ApplyAlignmentOffset()
        {
            double used = numberLabel.Width + timeLabel.Width;
            double offset = 0;
            if (totalSize.Width > used)
            {
                if (settings.LabelAlignment == TextAlignment.Right)
                {
                    offset = totalSize.Width - used;
                }
                else if (settings.LabelAlignment == TextAlignment.Center)
                {
                    offset = (totalSize.Width - used) / 2;
                }
                if (offset > 0)
                {
                    numberLabel.Left += offset;
                    timeLabel.Left += offset;
                }
            }
        }
        void ArrangeOverlay()
        {
            ArrangeOverlayAt(AvailableWidth);
        }
        /// <summary>
        /// Does nothing outside Overlay mode. The view takes the whole given width, and both the
        /// container and the bar, which is as wide as the measured panel and sits at its bottom,
        /// are placed by OverlayAlignment. Example: width 400 and panel width 156 give x = 244 for
        /// Right and 122 for Center.
        /// </summary>
        public void ArrangeOverlayAt(double width)
        {
            if (settings.Mode == LayoutMode.Overlay)
            {
                // This replaces the measured width that ArrangeLabels just set, so in Overlay mode
                // the view spans the full width while its content keeps the measured width.
                Width = width;
                Left = 0;
                if (Settings.OverlayAlignment == TextAlignment.Left)
                {
                    container.Left = 0;
                    overlay.SetBounds(0, totalSize.Height - OverlayHeight, OverlayWidth, OverlayHeight);
                }
                else if (Settings.OverlayAlignment == TextAlignment.Right)
                {
                    container.Left = width - OverlayWidth;
                    overlay.SetBounds(width - OverlayWidth, totalSize.Height - OverlayHeight, OverlayWidth, OverlayHeight);
                }
                else
                {
                    container.Left = (width - OverlayWidth) / 2;
                    overlay.SetBounds((width - OverlayWidth) / 2, totalSize.Height - OverlayHeight, OverlayWidth, OverlayHeight);
                }
            }
        }
        /// <summary>
        /// The measured panel width, used both as the bar's width and to position the container.
        /// </summary>
        public double OverlayWidth
        {
            get
            {
                if (totalSize == null)
                {
                    totalSize = new Size();
                }
                return totalSize.Width;
            }
        }
        /// <summary>
        /// The order matters, since ArrangeLabels only reads the sizes that MeasureLabels caches.
        /// </summary>
        public void RefreshLayout()
        {
            MeasureLabels();
            ArrangeLabels();
        }
        public override void Reset()
        {
            base.Reset();
        }
        // As a row of a list: it needs its own width, takes the list's width for its overlay, and redraws its
        // clip and times.
        public double RequiredWidth
        {
            get { return Width; }
        }
        public void LayoutPanels(double width)
        {
            ArrangeOverlayAt(width);
        }
        /// <summary>
        /// Refreshes only the shadows and overlay, which is what changes when the active clip
        /// moves.
        /// </summary>
        public void UpdateImage()
        {
            UpdateClipLayout();
        }
        /// <summary>
        /// Reapplies the text colour, which also redoes shadows and overlay.
        /// </summary>
        public void ApplyState()
        {
            ApplyTimeRange();
        }
        public void Start()
        {
        }
        public void Stop()
        {
        }
        public void SetCurrentState(Effect args, bool handled, bool captured)
        {
        }
        public void SetPendingState(Effect args, bool handled, bool captured)
        {
        }
        public void Pause()
        {
        }
        public void OnLostFocus()
        {
        }
        /// <summary>
        /// Each raiser sends the view itself as sender, so subscribers never see which label fired.
        /// </summary>
        void RaiseChanged(object sender, EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }
        void RaiseClicked(object sender, EventArgs e)
        {
            if (Clicked != null)
            {
                Clicked(this, e);
            }
        }
        void RaiseDragged(object sender, EventArgs e)
        {
            if (Dragged != null)
            {
                Dragged(this, e);
            }
        }
        /// <summary>
        /// A tap on the view or any label raises Changed, a press raises Clicked and a move raises
        /// Dragged; UpdateItem and UpdateAll are called before the matching handlers are attached,
        /// and every attachment is logged by handler name.
        /// </summary>
        void SubscribeEvents()
        {
            UpdateItem(CommandKind.Tap);
            SingleTapped += new EventHandler<EventArgs>(RaiseChanged);
            eventLog.Register(nameof(RaiseChanged));
            numberLabel.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.Press, CommandKind.Move });
            numberLabel.SingleTapped += new EventHandler<EventArgs>(RaiseChanged);
            eventLog.Register(nameof(RaiseChanged));
            numberLabel.Pressed += new EventHandler<EventArgs>(RaiseClicked);
            eventLog.Register(nameof(RaiseClicked));
            numberLabel.Moved += new EventHandler<EventArgs>(RaiseDragged);
            eventLog.Register(nameof(RaiseDragged));
            timeLabel.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.Press, CommandKind.Move });
            timeLabel.SingleTapped += new EventHandler<EventArgs>(RaiseChanged);
            eventLog.Register(nameof(RaiseChanged));
            timeLabel.Pressed += new EventHandler<EventArgs>(RaiseClicked);
            eventLog.Register(nameof(RaiseClicked));
            timeLabel.Moved += new EventHandler<EventArgs>(RaiseDragged);
            eventLog.Register(nameof(RaiseDragged));
            textLabel.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.Press, CommandKind.Move });
            textLabel.SingleTapped += new EventHandler<EventArgs>(RaiseChanged);
            eventLog.Register(nameof(RaiseChanged));
            textLabel.Pressed += new EventHandler<EventArgs>(RaiseClicked);
            eventLog.Register(nameof(RaiseClicked));
            textLabel.Moved += new EventHandler<EventArgs>(RaiseDragged);
            eventLog.Register(nameof(RaiseDragged));
        }
        /// <summary>
        /// Mirrors SubscribeEvents; removing a new delegate works because delegates compare equal
        /// on target and method.
        /// </summary>
        void UnsubscribeEvents()
        {
            SingleTapped -= new EventHandler<EventArgs>(RaiseChanged);
            eventLog.Unregister(nameof(RaiseChanged));
            numberLabel.SingleTapped -= new EventHandler<EventArgs>(RaiseChanged);
            eventLog.Unregister(nameof(RaiseChanged));
            numberLabel.Pressed -= new EventHandler<EventArgs>(RaiseClicked);
            eventLog.Unregister(nameof(RaiseClicked));
            numberLabel.Moved -= new EventHandler<EventArgs>(RaiseDragged);
            eventLog.Unregister(nameof(RaiseDragged));
            timeLabel.SingleTapped -= new EventHandler<EventArgs>(RaiseChanged);
            eventLog.Unregister(nameof(RaiseChanged));
            timeLabel.Pressed -= new EventHandler<EventArgs>(RaiseClicked);
            eventLog.Unregister(nameof(RaiseClicked));
            timeLabel.Moved -= new EventHandler<EventArgs>(RaiseDragged);
            eventLog.Unregister(nameof(RaiseDragged));
            textLabel.SingleTapped -= new EventHandler<EventArgs>(RaiseChanged);
            eventLog.Unregister(nameof(RaiseChanged));
            textLabel.Pressed -= new EventHandler<EventArgs>(RaiseClicked);
            eventLog.Unregister(nameof(RaiseClicked));
            textLabel.Moved -= new EventHandler<EventArgs>(RaiseDragged);
            eventLog.Unregister(nameof(RaiseDragged));
        }
        /// <summary>
        /// Runs once: handlers are removed before the labels are disposed, and each child is
        /// detached from its parent before its own Dispose. The overlay exists only in Overlay
        /// mode, so only then is it released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                UnsubscribeEvents();
                // Logs the handler registry after every handler has been removed.
                ConsoleLogger.Log(eventLog.Dump());
                container.RemoveChild(numberLabel);
                numberLabel.Dispose();
                container.RemoveChild(timeLabel);
                timeLabel.Dispose();
                container.RemoveChild(textLabel);
                textLabel.Dispose();
                RemoveChild(container);
                container.Dispose();
                if (settings.Mode == LayoutMode.Overlay)
                {
                    RemoveChild(overlay);
                    overlay.Dispose();
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }
    }
}
