/*
 * Keeps a vertical list of timeline-host views inside a scroll panel, records a required width for
 * each item under its Id, and grows, trims and restyles that list as the user scrolls. The
 * constructor nests a vertical LinearPanel in a ScrollPanel locked on both axes and subscribes to
 * scroll-state changes. OnScrollStateChanged then raises threshold events near either end while
 * scrolling. When scrolling stops it raises Exhausted, or trims off-screen items if nothing
 * handles Exhausted. Adding an item records its width, applies both styles and adds it to the
 * chart view, and removal undoes those steps and disposes it; items must implement both
 * ITimelineHost and IShape.
 */
using System;
using System.Collections.Generic;

namespace DalraVel
{
    public class ElementCollection : IDisposable
    {
        #region Internals

        private EventLog eventLog;
        private object context;
        private IChartView chartView;
        private ScrollPanel scrollPanel;
        private LinearPanel itemPanel;
        private Dictionary<string, double> namedValues;
        private Effect leftStyle;
        private Effect rightStyle;

        /// <summary>
        /// When true, which the constructor sets, heights are estimated as item count times the
        /// default height instead of summing each item's real height.
        /// </summary>
        public bool useCountMode;
        public string label;
        /// <summary>
        /// Off unless set; RecalculateValues does nothing while this is false.
        /// </summary>
        public bool autoRescale;

        #endregion

        #region Props

        /// <summary>
        /// Rows of default height that fit in the viewport, plus two for partly visible rows; e.g.
        /// a height of 100 with a default of 30 gives 3 + 2 = 5.
        /// </summary>
        private int VisibleCapacity
        {
            get
            {
                return (int)(scrollPanel.Height / DefaultItemHeight) + 2;
            }
        }

        private double DefaultItemHeight
        {
            get
            {
                return ContentLoaders.DefaultItemHeight;
            }
        }

        /// <summary>
        /// In measured mode, an empty list falls back to the default height rather than dividing
        /// zero by zero.
        /// </summary>
        private double AverageItemHeight
        {
            get
            {
                if (!useCountMode)
                {
                    if (Items.Count == 0)
                    {
                        return DefaultItemHeight;
                    }
                    return TotalItemHeight / Items.Count;
                }
                else
                {
                    return DefaultItemHeight;
                }
            }
        }

        /// <summary>
        /// Count mode estimates from the default height; measured mode adds up the actual Height of
        /// every child.
        /// </summary>
        private double TotalItemHeight
        {
            get
            {
                double num = 0.0;
                if (useCountMode)
                {
                    num = Items.Count * DefaultItemHeight;
                }
                else
                {
                    foreach (HybridViewBase item in Items)
                    {
                        num += item.Height;
                    }
                }
                return num;
            }
        }

        public HybridViewBase BufferEntry
        {
            get
            {
                return scrollPanel;
            }
        }

        public List<HybridViewBase> Items
        {
            get
            {
                return itemPanel.Children;
            }
        }

        public HybridViewBase FirstItem
        {
            get
            {
                HybridViewBase result;
                if (Items.Count > 0)
                {
                    result = Items[0];
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public HybridViewBase LastItem
        {
            get
            {
                HybridViewBase result;
                if (Items.Count > 0)
                {
                    result = Items[Items.Count - 1];
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public Dictionary<string, double> NamedValueMap
        {
            get
            {
                return namedValues;
            }
        }

        /// <summary>
        /// The item panel's width, as set by SetOffset or SyncOffsetFromBuffer.
        /// </summary>
        public double Offset
        {
            get
            {
                return itemPanel.Width;
            }
        }

        /// <summary>
        /// Measured mode wants content to cover the viewport plus four average items, e.g. viewport
        /// 300 and average 50 keep asking until the total reaches 500; count mode compares against
        /// VisibleCapacity.
        /// </summary>
        public bool NeedsMoreItems
        {
            get
            {
                bool result;
                if (!useCountMode)
                {
                    result = (TotalItemHeight < scrollPanel.Height + AverageItemHeight * 4.0);
                }
                else
                {
                    result = (Items.Count < VisibleCapacity);
                }
                return result;
            }
        }

        /// <summary>
        /// Created from ContentLoaders.DefaultLeftStyle on first read; the setter calls Clone on
        /// the value, so assigning null throws.
        /// </summary>
        public Effect LeftStyle
        {
            get
            {
                if (leftStyle == null)
                {
                    this.leftStyle = ContentLoaders.DefaultLeftStyle.Clone();
                }
                return this.leftStyle;
            }
            set
            {
                leftStyle = value.Clone();
            }
        }

        /// <summary>
        /// Same lazy default and setter rule as LeftStyle, using the right-hand default.
        /// </summary>
        public Effect RightStyle
        {
            get
            {
                if (rightStyle == null)
                {
                    this.rightStyle = ContentLoaders.DefaultRightStyle.Clone();
                }
                return this.rightStyle;
            }
            set
            {
                rightStyle = value.Clone();
            }
        }

        #endregion

        #region Events

        public event EventHandler<ScrollEventArgs> ValueChanged;
        public event EventHandler<EventArgs> LowerThresholdReached;
        public event EventHandler<EventArgs> UpperThresholdReached;
        public event EventHandler<EventArgs> Exhausted;

        #endregion

        #region Init

        /// <summary>
        /// Events are wired last, after the item panel has become the scroll content.
        /// </summary>
        public ElementCollection(object context, IChartView chartView)
        {
            eventLog = new EventLog();
            this.context = context;
            this.chartView = chartView;

            this.useCountMode = true;
            this.namedValues = new Dictionary<string, double>();
            this.scrollPanel = new ScrollPanel(this.context);
            this.scrollPanel.SetHorizontalLock(true, true);
            this.scrollPanel.SetVerticalLock(true, true);
            this.itemPanel = new LinearPanel(this.context);
            this.itemPanel.DebugName = "qmm";
            this.itemPanel.Orientation = InputEvent.Vertical;
            this.itemPanel.SetBackground(NamedColor.Transparent);
            this.itemPanel.State = NodeState.Visible;
            this.scrollPanel.SetContent(this.itemPanel);
            WireEvents();
        }

        #endregion

        #region Sub functions

        private void WireEvents()
        {
             this.scrollPanel.ScrollStateChanged += new EventHandler<ScrollEventArgs>(OnScrollStateChanged);
            eventLog.Register("ccn");
        }

        private void UnwireEvents()
        {
            this.scrollPanel.ScrollStateChanged -= new EventHandler<ScrollEventArgs>(OnScrollStateChanged);
            eventLog.Unregister("ccn");
        }

        /// <summary>
        /// Forwards every scroll change, then checks the distance to each end while scrolling. With
        /// average 40 the margin is 60. An offset of 20 is below 60, so UpperThresholdReached
        /// fires. With total 1000, offset 700 and viewport 250, the 50 left below is also under 60,
        /// so LowerThresholdReached fires as well.
        /// </summary>
        private void OnScrollStateChanged(object sender, ScrollEventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged.Invoke(this, e);
            }
            // Once scrolling stops, a subscribed Exhausted handler replaces the automatic trim.
            if (!e.IsStopped)
            {
                if (UpperThresholdReached != null || LowerThresholdReached != null)
                {
                    double num = GetBufferTotal();
                    double num2 = num;
                    if (TotalItemHeight - num - BufferEntry.Height < AverageItemHeight * 1.5 && LowerThresholdReached != null)
                    {
                        LowerThresholdReached.Invoke(this, e);
                    }
                    if (num2 < AverageItemHeight * 1.5 && UpperThresholdReached != null)
                    {
                        UpperThresholdReached.Invoke(this, e);
                    }
                }
            }
            else if (Exhausted != null)
            {
                Exhausted.Invoke(this, e);
            }
            else
            {
                TrimItems();
            }
        }

        #endregion

        #region Normal functions

        /// <summary>
        /// Counts how many average-height items lie wholly above and below the viewport and removes
        /// all but two on each side. With offset 250 and average 50, five lie above, so three are
        /// removed from the front. The bottom count is worked out before any removal and applied to
        /// the end of the list.
        /// </summary>
        public void TrimItems()
        {
            double num = GetBufferTotal();
            double num2 = num;
            double num3 = TotalItemHeight - num - BufferEntry.Height;
            int num4 = (int)(num2 / AverageItemHeight);
            int num5 = (int)(num3 / AverageItemHeight);
            for (int i = 0; i < num4 - 2; i++)
            {
                RemoveItemAt(0);
                // Each front removal lowers the scroll offset by one average height, so the
                // visible content stays in place instead of jumping up.
                num -= AverageItemHeight;
                ShiftBuffer(num);
            }
            for (int j = 0; j < num5 - 2; j++)
            {
                int index = Items.Count - 1;
                RemoveItemAt(index);
            }
            // Rescales after trimming, since the removed items' widths have left the named-value
            // map.
            RecalculateValues();
        }

        /// <summary>
        /// Finds the widest of the viewport and every recorded width, e.g. viewport 300 with
        /// entries 250 and 420 gives 420. It then lays out every item at that width, sizes the item
        /// panel to it and re-arranges.
        /// </summary>
        public void RecalculateValues()
        {
            if (autoRescale)
            {
                double num = scrollPanel.Width;
                foreach (KeyValuePair<string, double> current in namedValues)
                {
                    if (num < current.Value)
                    {
                        num = current.Value;
                    }
                }
                foreach (HybridViewBase item in Items)
                {
                    (item as ITimelineHost).LayoutPanels(num);
                }
                SetOffset(num);
                FlushBuffer();
            }
        }

        /// <summary>
        /// Inserts or overwrites, so a reused Id keeps only its latest width.
        /// </summary>
        public void SetNamedValue(string key, double value)
        {
            if (!namedValues.ContainsKey(key))
            {
                namedValues.Add(key, value);
            }
            else
            {
                namedValues[key] = value;
            }
        }

        public void RemoveNamedValue(string key)
        {
            if (namedValues.ContainsKey(key))
            {
                namedValues.Remove(key);
            }
        }

        /// <summary>
        /// Reverses AddItem: off the chart, width entry dropped, out of the panel, then disposed.
        /// </summary>
        public void RemoveItem(HybridViewBase item)
        {
            chartView.RemoveShape((IShape)item);
            RemoveNamedValue(item.Id);
            itemPanel.RemoveChild(item);
            (item as ITimelineHost).Dispose();
            item = null;
        }

        /// <summary>
        /// Index refers to the current child order; removing index 0 repeatedly empties the list
        /// from the front.
        /// </summary>
        public void RemoveItemAt(int index)
        {
            HybridViewBase item = itemPanel.Children[index];
            chartView.RemoveShape((IShape)item);
            RemoveNamedValue(item.Id);
            itemPanel.RemoveChildAt(index);
            (item as ITimelineHost).Dispose();
            item = null;
        }

        /// <summary>
        /// Inserts at index and shifts later children down; nothing already in the panel is
        /// removed.
        /// </summary>
        public void ReplaceItemAt(int index, HybridViewBase item)
        {
            SetNamedValue(item.Id, (item as ITimelineHost).RequiredWidth);
            this.ApplyStyles(item);
            itemPanel.InsertChildAt(index, item);
            chartView.AddShape((IShape)item);
        }

        /// <summary>
        /// The width is recorded before the item joins the panel, so the next RecalculateValues
        /// accounts for it.
        /// </summary>
        public void AddItem(HybridViewBase item)
        {
            SetNamedValue(item.Id, (item as ITimelineHost).RequiredWidth);
            this.ApplyStyles(item);
            itemPanel.AddChild(item);
            chartView.AddShape((IShape)item);
        }

        /// <summary>
        /// Removal happens first, so index is read against the list without the item.
        /// </summary>
        public void MoveItem(int index, HybridViewBase item)
        {
            itemPanel.RemoveChild(item);
            itemPanel.InsertChildAt(index, item);
        }

        /// <summary>
        /// Detaches the item panel from the scroll panel; Dispose calls this before disposing
        /// either panel.
        /// </summary>
        public void ResetBuffer()
        {
            scrollPanel.SetContent(null);
        }

        public void ShiftBuffer(double offset)
        {
            scrollPanel.ScrollToY(offset);
        }

        /// <summary>
        /// Sends an empty message to the scroll panel, re-arranges children vertically at the
        /// current width and viewport height, then clears the scroll panel's state.
        /// </summary>
        public void FlushBuffer()
        {
            scrollPanel.OnMessage(InputEvent.None);
            itemPanel.ArrangeChildren(InputEvent.Vertical, itemPanel.Width, scrollPanel.Height);
            scrollPanel.ClearState();
        }

        /// <summary>
        /// The vertical scroll offset, used elsewhere as the height of content above the viewport.
        /// </summary>
        public double GetBufferTotal()
        {
            return scrollPanel.GetScrollY();
        }

        public void SetBufferRange(double x, double y, double width, double height)
        {
            scrollPanel.SetBounds(x, y, width, height);
        }

        public void SyncOffsetFromBuffer()
        {
            itemPanel.Width = scrollPanel.Width;
        }

        public void SetOffset(double width)
        {
            itemPanel.Width = width;
        }

        public void Refresh()
        {
            RecalculateValues();
        }

        /// <summary>
        /// Stores the style and pushes it to every current item; later items receive it through
        /// ApplyStyles.
        /// </summary>
        public void ApplyLeftStyle(Effect style)
        {
            LeftStyle = style;
            foreach (HybridViewBase item in Items)
            {
                (item as ITimelineHost).SetCurrentState(LeftStyle, true, true);
            }
        }

        public void ApplyRightStyle(Effect style)
        {
            RightStyle = style;
            foreach (HybridViewBase item in Items)
            {
                (item as ITimelineHost).SetPendingState(RightStyle, true, true);
            }
        }

        /// <summary>
        /// Refresh follows so widths are laid out again after every item has been reset.
        /// </summary>
        public void ResetItems()
        {
            foreach (HybridViewBase item in Items)
            {
               (item as ITimelineHost).Reset();
            }
            Refresh();
        }

        public void StartItems()
        {
            foreach (HybridViewBase item in Items)
            {
                (item as ITimelineHost).Start();
            }
        }

        public void StopItems()
        {
            foreach (HybridViewBase item in Items)
            {
                (item as ITimelineHost).Stop();
            }
        }

        public void PauseItems()
        {
            foreach (HybridViewBase item in Items)
            {
                (item as ITimelineHost).Pause();
            }
        }

        /// <summary>
        /// New items get the current state with false as the first flag, whereas ApplyLeftStyle
        /// passes true.
        /// </summary>
        private void ApplyStyles(HybridViewBase item)
        {
            (item as ITimelineHost).SetCurrentState(LeftStyle, false, true);
            (item as ITimelineHost).SetPendingState(RightStyle, true, true);
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed cleanup runs only on the disposing path; the finalizer path just sets the flag.
        /// Items are removed one at a time so each leaves the chart and is disposed. The content is
        /// detached before both panels are disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    UnwireEvents();
                    // Releases the dump of the event log after unregistering, so the log includes
                    // that unregistration.
                    ConsoleLogger.Release(eventLog.Dump());
                    while (this.Items.Count > 0)
                    {
                        this.RemoveItemAt(0);
                    }
                    this.ResetBuffer();
                    itemPanel.Dispose();
                    scrollPanel.Dispose();
                }
            }
            this.disposed = true;
        }

        private bool disposed;

        ~ElementCollection()
        {
            Dispose(false);
        } 

        #endregion
    }
}
