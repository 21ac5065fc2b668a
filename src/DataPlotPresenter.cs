/*
 * Builds and drives a plot pane for the geometry held by a GeometryWrapper. Attach stores the
 * wrapper, then builds a container frame that holds a card view and the document's scroll panel,
 * sizes both from the geometry's axis, and subscribes to the card's gestures. Taps, double taps
 * and long presses on the card are raised again as ViewChanged, SelectionChanged and DataChanged,
 * and drags go to the wrapper as an item selection. Most public methods send one visual change to
 * both the card and the items panel, and the range methods read or move the scroll panel along the
 * frame's orientation. Attach must run before nearly every other member.
 */
namespace DalraVel
{
    using System;
    using System.Collections.Generic;
    using Android.Widget;

    /// <summary>
    /// Before Attach the fields are null, so members that read the wrapper, the frame or the card
    /// throw a NullReferenceException.
    /// </summary>
    public class DataPlotPresenter : PresenterBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Records a key for each gesture handler wired to the card; Attach creates a new log each
        /// time, and Dispose releases its dump.
        /// </summary>
        private EventLog eventLog;    // Field for management of events
        private GeometryWrapper wrapper;
        private ContainerFrame mainFrame;
        private CardView displayArea;
        /// <summary>
        /// Makes Dispose(bool) run its teardown only once.
        /// </summary>
        private bool disposed;

        #endregion

        #region Events

        public event EventHandler<EventArgs> ViewChanged;
        public event EventHandler<EventArgs> SelectionChanged;
        public event EventHandler<EventArgs> DataChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Read again from the wrapper on every use, not cached.
        /// </summary>
        private Geometry CurrentGeometry
        {
            get
            {
                return wrapper.Model;
            }
        }

        /// <summary>
        /// The as-cast gives null when AttachedModel is not a ContainerFrame.
        /// </summary>
        private ContainerFrame ParentFrame
        {
            get
            {
                return this.AttachedModel as ContainerFrame;
            }
        }

        private LinearPanel ItemsPanel
        {
            get
            {
                return ItemsSource as LinearPanel;
            }
        }

        /// <summary>
        /// Null when the document's primary value is not a ScrollPanel, and then RecalculateBounds
        /// and the range methods throw.
        /// </summary>
        private ScrollPanel ScrollLayer
        {
            get
            {
                return Document.PrimaryValue as ScrollPanel;
            }
        }

        /// <summary>
        /// Taken from the frame's bounds, while RecalculateBounds branches on the axis orientation
        /// instead.
        /// </summary>
        private InputEvent Orientation
        {
            get
            {
                return CurrentGeometry.Frame.Bounds.Orientation;
            }
        }

        public object AttachedModel { get; set; }

        public object SeriesObject
        {
            get
            {
                return this.mainFrame;
            }
        }

        public object ItemsSource
        {
            get
            {
                return Document.SecondaryValue;
            }
        }

        public object PaneObject
        {
            get
            {
                return displayArea;
            }
        }

        /// <summary>
        /// ItemsSource and ScrollLayer both go through this, so they depend on the wrapper's host
        /// element.
        /// </summary>
        public PaneView Document
        {
            get
            {
                return wrapper.Host.Element;
            }
        }

        #endregion

        #region Methods public

        /// <summary>
        /// The wrapper must be set before InitializeFrames, because every geometry lookup made
        /// there goes through it.
        /// </summary>
        public void Attach(GeometryWrapper source)
        {
            eventLog = new EventLog();
            wrapper = source;
            InitializeFrames();
        }

        public void SetLayout(Bounds first, Bounds second, NodeState state, bool flag)
        {
            this.displayArea.PositionHighlight(first, second, state, flag);
        }

        public void RefreshItems()
        {
            // Each child gets the frame orientation, so the children lay out along the same
            // direction as the range methods.
            foreach (HybridViewBase item in ItemsPanel.Children)
            {
                item.OnMessage(Orientation);
            }
        }

        /// <summary>
        /// Bounds are recalculated before the frame is moved to the location on the geometry's
        /// frame bounds.
        /// </summary>
        public void UpdateView(bool updatePosition, bool recalculate)
        {
            if (recalculate)
            {
                RecalculateBounds();
            }

            if (updatePosition)
            {
                mainFrame.SetPosition(CurrentGeometry.Frame.Bounds.Location.X, CurrentGeometry.Frame.Bounds.Location.Y);
            }
        }

        /// <summary>
        /// Both branches overwrite width and height, so the values read from mainFrame are never
        /// used as they stand. Example with Thickness 20 and axis width 300 on a horizontal axis:
        /// the scroll panel gets left 20, top 0, width 300, height 20, and the frame becomes 320 by
        /// 20. A vertical axis of height 300 places the panel at 0,20, sized 20 by 300, and the
        /// frame becomes 20 by 320.
        /// </summary>
        public void RecalculateBounds()
        {

            double width = mainFrame.Width;

            double height = mainFrame.Height;

            // Any orientation other than horizontal takes the vertical branch.
            if (CurrentGeometry.Axis.Orientation == InputEvent.horizontal)
            {
                double size = CurrentGeometry.Axis.Bounds.Size.Width;
                ScrollLayer.SetBounds(ContentLoaders.Thickness, 0, size, ContentLoaders.Thickness);
                Document.Refresh();

                // Writes the width read before Document.Refresh back onto the axis, so the axis
                // ends with that width.
                CurrentGeometry.Axis.Bounds.Size.Width = size;
                width = ContentLoaders.Thickness + size;
                height = ContentLoaders.Thickness;
            }
            else
            {
                double size = CurrentGeometry.Axis.Bounds.Size.Height;
                ScrollLayer.SetBounds(0, ContentLoaders.Thickness, ContentLoaders.Thickness, size);
                Document.Refresh();
                CurrentGeometry.Axis.Bounds.Size.Height = size;
                width = ContentLoaders.Thickness;
                height = ContentLoaders.Thickness + size;
            }

            mainFrame.SetSize(width, height);
            // Runs last, after the container has its new size.
            CurrentGeometry.Frame.Update();
        }

        public void AssignFormatter()
        {
            // Only the scale bar's depth is used, as the container's z-order.
            ScaleBar scaleBar = new ScaleBar(this.CurrentGeometry);
            this.mainFrame.ZIndex = scaleBar.Depth;
        }

        public void ApplyFlags()
        {
            // An inverted geometry gets the north-to-south badge; otherwise the badge is
            // south-to-north.
            displayArea.SetTopBadge(CurrentGeometry.IsInverted ? HandleStyle.northToSouth : HandleStyle.southToNorth);
        }

        /// <summary>
        /// Passing true hides cards and suppresses single sliders; false shows and releases them.
        /// Other child types are left untouched.
        /// </summary>
        public void SetEnabledState(bool enabled)
        {
            displayArea.SetChipVisible(enabled);

            foreach (HybridViewBase item in ItemsPanel.Children)
            {
                if (item is CardView)
                {
                    CardView card = item as CardView;
                    if (enabled)
                    {
                        card.SetHidden(true);
                    }
                    else
                    {
                        card.SetHidden(false);
                    }
                }
                else if (item is SingleSlider)
                {
                    SingleSlider slider = item as SingleSlider;
                    if (enabled)
                    {
                        slider.SetSuppressed(true);
                    }
                    else
                    {
                        slider.SetSuppressed(false);
                    }
    }
            }
        }

        public void ResetPane()
        {
            displayArea.ResetVisuals();
        }

        /// <summary>
        /// The same effect goes to the card and to every item in the panel, and ScaleDown mirrors
        /// it.
        /// </summary>
        public void ScaleUp(Effect effect)
        {
            displayArea.PressTile(effect, true, true);
            ItemTools.ApplyStyle(ItemsPanel, effect, true);
        }

        public void ScaleDown(Effect effect)
        {
            displayArea.OnDetach(effect, true);
            ItemTools.ResetStyle(ItemsPanel, effect, true);
        }

        /// <summary>
        /// The geometry is reset first, so the card, the items and the bounds recalculation all
        /// read the reset values.
        /// </summary>
        public void ResetScale()
        {
            this.CurrentGeometry.Reset();
            displayArea.OnResize();
            ItemTools.RefreshAll(ItemsPanel);
            this.RecalculateBounds(); 
        }

        public void ScrollBack()
        {
            displayArea.Refresh();
            ItemTools.RebuildAll(ItemsPanel);
        }

        public void ScrollForward()
        {
            displayArea.LayoutDescription();
            ItemTools.StartAll(ItemsPanel);
        }

        public void ClearTracking()
        {
            displayArea.UpdateRankBadge();
            ItemTools.StopAll(ItemsPanel);
        }

        /// <summary>
        /// Gives 0 when the orientation is neither horizontal nor vertical; for example, a
        /// horizontal frame reports the scroll panel's X offset.
        /// </summary>
        public double GetCurrentRange()
        {
            double range = 0;

            switch (Orientation)
            {
                case InputEvent.horizontal:
                    range = ScrollLayer.GetScrollX();
                    break;
                case InputEvent.vertical:
                    range = ScrollLayer.GetScrollY();
                    break;
            }

            return range;
        }

        /// <summary>
        /// Does nothing for an orientation that is neither horizontal nor vertical.
        /// </summary>
        public void SetCurrentRange(double value)
        {
            switch (Orientation)
            {
                case InputEvent.horizontal:
                    ScrollLayer.ScrollToX(value);
                    break;
                case InputEvent.vertical:
                    ScrollLayer.ScrollToY(value);
                    break;
            }
        }

        #endregion

        #region Methods privates

        private void InitializeFrames()
        {
            // The frame must exist before AssignFormatter, which sets its z-order.
            mainFrame = new ContainerFrame(this.wrapper.Context);
            mainFrame.DebugName = "pnfp";
            mainFrame.SetPosition(CurrentGeometry.Frame.Bounds.Location.X, CurrentGeometry.Frame.Bounds.Location.Y);
            AssignFormatter();
            mainFrame.Label2 = CurrentGeometry.Label;

            displayArea = new CardView(CurrentGeometry.Content, null, HandleKind.drawingSynopsys, false, this.wrapper.Context);
            displayArea.BuildLayers();
            displayArea.DebugName = "glnp";
            displayArea.PressTile(ContentLoaders.DefaultEffect, true, true);
            displayArea.OnDetach(ContentLoaders.FadeEffect, true);
            // The card sits at the container's origin, and the scroll panel is then offset by
            // Thickness in RecalculateBounds.
            displayArea.SetPosition(0, 0);                      // Position

            mainFrame.AddChild(displayArea);
            mainFrame.AddChild(ScrollLayer);

            // Dispose clears this link again.
            Document.ItemValue = mainFrame;

            // Needs the scroll panel and the card already in place, since it sizes the scroll
            // panel and then the frame around them.
            RecalculateBounds();

            // Handlers are wired last, once the card is fully built.
            WireEvents();
        }

        /// <summary>
        /// Start events on DisplayArea
        /// </summary>
        private void WireEvents()
        {
            displayArea.SingleTapped += new EventHandler<EventArgs>(OnSingleTapped);
            // Each subscription is paired with a key, and UnwireEvents unregisters the same four
            // keys.
            eventLog.Register("qc");

            displayArea.DoubleTapped += new EventHandler<EventArgs>(OnDoubleTapped);
            eventLog.Register("cd");

            displayArea.LongPressed += new EventHandler<EventArgs>(OnLongPressed);
            eventLog.Register("bd");

            displayArea.UpdateItem(CommandKind.transparent);

            displayArea.Dragged += new EventHandler<DragEventArgs>(OnDragged);
            eventLog.Register("rd");
        }

        /// <summary>
        /// Stop events on displayArea
        /// </summary>
        private void UnwireEvents()
        {
            // Removing works with a new delegate instance, because delegate equality compares the
            // target and the method.
            displayArea.SingleTapped -= new EventHandler<EventArgs>(OnSingleTapped);
            eventLog.Unregister("qc");

            displayArea.DoubleTapped -= new EventHandler<EventArgs>(OnDoubleTapped);
            eventLog.Unregister("cd");

            displayArea.LongPressed -= new EventHandler<EventArgs>(OnLongPressed);
            eventLog.Unregister("bd");

            displayArea.Dragged -= new EventHandler<DragEventArgs>(OnDragged);
            eventLog.Unregister("rd");
        }

        private void OnSingleTapped(object sender, EventArgs e)
        {
            // The check skips raising the event when there are no subscribers.
            if (this.ViewChanged != null)
            {
                this.ViewChanged(this, new EventArgs());
            }          
        }

        private void OnDoubleTapped(object sender, EventArgs e)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, new EventArgs());
            }         
        }

        private void OnLongPressed(object sender, EventArgs e)
        {
            if (this.DataChanged != null)
            {
                this.DataChanged(this, new EventArgs());
            }          
        }

        private void OnDragged(object sender, DragEventArgs e)
        {
            // Passes the dragged item and its position to the wrapper.
            wrapper.SelectItem(e.Item, e.Position);
        }

        public void Dispose()
        {
            Dispose(true); // Call to Dispose(disposing As Boolean)
            // Keeps the finalizer from running again after the managed teardown.
            GC.SuppressFinalize(this); // Stay clean up GC
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Let's free the memory
                    // -> Events
                    this.UnwireEvents();
                    // Dumped after all four keys are unregistered.
                    ConsoleLogger.Release(this.eventLog.Dump());

                    // -> Frames
                    this.mainFrame.RemoveChild(this.displayArea);
                    // Both children leave the frame before the card is disposed.
                    this.mainFrame.RemoveChild(this.ScrollLayer);
                    this.displayArea.Dispose();

                    Document.ItemValue = null;

                    // Each pass removes the first child, so the count drops by one and the loop
                    // ends when the panel is empty.
                    while (this.ItemsPanel.Children.Count > 0)
                    {
                        HybridViewBase element = this.ItemsPanel.Children[0];
                        this.ItemsPanel.RemoveChild(element);
                        // Calls Dispose on the first matching concrete type; any other element
                        // uses its base Dispose.
                        if (element is CardView)
                        {
                            (element as CardView).Dispose();
                        }
                        else if (element is ScaledChartView)
                        {
                            (element as ScaledChartView).Dispose();
                        }
                        else if (element is RangeSlider)
                        {
                            (element as RangeSlider).Dispose();
                        }
                        else if (element is SingleSlider)
                        {
                            (element as SingleSlider).Dispose();
                        }
                        else if (element is ChartSeriesGroup)
                        {
                            (element as ChartSeriesGroup).Dispose();
                        }
                        else
                        {
                            element.Dispose();
                        }
                    }

                    //->Others
                    ((IDisposable)this.Document).Dispose();
                    // The frame is disposed last, after its children and the document link are
                    // gone.
                    this.mainFrame.Dispose();
                }
            }
            // Set outside the disposing branch, so the finalizer path also marks the object as
            // disposed.
            disposed = true;
        }

        ~DataPlotPresenter()
        {
            // Passes false, so the finalizer runs none of the managed teardown.
            Dispose(false);
        }

        #endregion
    }
}
