/*
 * Builds a panel that hosts toolbar panes of cards and charts and up to four scrolling row lists:
 * orders, price levels, tape and time sales. Each list is an ElementCollection that shows a
 * sliding window over the matching ItemGroup in the scene's settings. Initialize must run first:
 * it creates the frame, the border, the panes, the enabled lists and the toolbar views, then lays
 * them out, styles them and wires their events. Rows are built lazily from item indices, and
 * PrependItem and AppendItem extend a window by one neighbouring index, driven by the collections'
 * threshold events. The Insert, Remove and Update methods keep each window sorted as items change,
 * and Dispose unwires handlers and tears views down.
 */
using System;
using System.Collections.Generic;
using DalraVel;

namespace DalraVel
{
    public class PageCachePanel : BaseControl, IDisposable, IChartView
    {
        /// <summary>
        /// Every handler attach and detach in this class is paired with a Register or Unregister
        /// call here, and the log's Dump is handed to ConsoleLogger.Release in Dispose.
        /// </summary>
        EventLog eventLog;

        /// <summary>
        /// Root container: the border, each list's BufferEntry and the panes' scroll panels are
        /// children of it, and its bounds follow Settings.Frame in LayoutPanels.
        /// </summary>
        ContainerFrame frame;
        /// <summary>
        /// Overlay sized to the whole frame at 0,0, created disabled, added after the panes and
        /// lists and given ZIndex 103 in AssignZOrder.
        /// </summary>
        BorderedFrame border;

        /// <summary>
        /// Supplies settings, styles and the rendering context, and receives the navigation calls
        /// (OpenAsync, SelectPage, SelectFile, RenamePath, RenameValue); it must be set before
        /// Settings or Styles is read.
        /// </summary>
        SceneRenderer scene;

        /// <summary>
        /// Built in Initialize from scene.Panes with the frame as parent; each pane's
        /// SecondaryValue is treated as a LinearPanel that holds the toolbar views.
        /// </summary>
        List<PaneView> panes;

        /// <summary>
        /// Each list stays null unless its Show flag was set when Initialize ran. Most methods
        /// check for null first, but the insert, remove, update, reset and clear row methods,
        /// Refresh, RemoveDeadRows and FirstValue expect their list to exist.
        /// </summary>
        ElementCollection priceLevels;
        ElementCollection orders;
        ElementCollection tape;
        ElementCollection timeSales;
        /// <summary>
        /// Read through scene on every access, so a later change to the scene's settings is seen at
        /// once.
        /// </summary>
        PanelSettings Settings
        {
            get
            {
                return scene.Settings;
            }
        }
        RenderWrapper Styles
        {
            get
            {
                return scene.Styles;
            }

        }
        /// <summary>
        /// Exposes the frame as a plain object so the host can place the whole panel.
        /// </summary>
        public object Container
        {
            get
            {
                return frame;
            }
        }
        /// <summary>
        /// Walks the active kind's rows in order and returns the first non-null SelectedItem, or
        /// null when no row has one or the list is empty; the active kind's list must exist.
        /// </summary>
        public Bounds FirstValue
        {
            get
            {
                Bounds found = null;
                foreach (HybridViewBase row in GetCollection(Settings.ActiveKind).Items)
                {
                    found = (row as IPaneContent).SelectedItem;
                    if (found != null)
                    {
                        break;
                    }
                }
                return found;
            }
        }

        /// <summary>
        /// Order matters here: panes must exist before toolbar views are added to them, views must
        /// be in place before RecalculateAll and WireEvents, and the lists must exist before the
        /// layout and styling passes reach them.
        /// </summary>
        public void Initialize(SceneRenderer renderer)
        {
            eventLog = new EventLog();

            scene = renderer;

            frame = new ContainerFrame(scene.Context);
            frame.DebugName = "mnpn-fmfm";
            frame.SetBackgroundColor2(ColorConverter.GetColor(NamedColor.grid), 0.7);

            border = new BorderedFrame(scene.Context);
            border.DebugName = "cdhn";
            border.SetFillColor(NamedColor.accent);
            border.SetStrokeWidth(2);
            border.SetStrokeColor(NamedColor.black);
            border.Enabled = false;

            // Maps the scene's pane definitions to PaneViews parented to the frame; FindItem below
            // looks panes up in this list by PaneId.
            panes = ItemTools.CollectItems(scene.Panes, frame);

            // Each enabled list is created, which adds its BufferEntry to the frame, and then
            // filled from index 0 of its group until NeedsMoreItems turns false. The lists are
            // added to the frame in the order orders, price levels, tape, time sales.
            if (Settings.ShowOrders)
            {
                CreateCollection(NodeKind2.Orders);
                FillInitial(NodeKind2.Orders);
            }
            if (Settings.ShowPriceLevels)
            {
                CreateCollection(NodeKind2.PriceLevels);
                FillInitial(NodeKind2.PriceLevels);
            }
            if (Settings.ShowTape)
            {
                CreateCollection(NodeKind2.Tape);
                FillInitial(NodeKind2.Tape);
            }
            if (Settings.ShowTimeSales)
            {
                CreateCollection(NodeKind2.TimeSales);
                FillInitial(NodeKind2.TimeSales);
            }

            // A CommandItem becomes a card and a DataSource a chart. Any other item type leaves view
            // null. Each view goes into the pane whose id matches the item's PaneId.
            foreach (IDirtyState source in Settings.Toolbar.Items)
            {
                HybridViewBase view = null;
                // Before the card is built, IsChecked is overwritten from Quality: it is true only
                // for toggle and false for every other quality.
                if (source is CommandItem)
                {
                    (source as CommandItem).IsChecked = source.Quality == RenderQuality.toggle;
                    // BuildLayers is called right after construction, before the debug name and
                    // label are set.
                    view = new CardView(source as CommandItem, scene.Context);
                    (view as CardView).BuildLayers();
                    view.DebugName = "bnd";
                    view.Label = source.Key;
                }
                else if (source is DataSource)
                {
                    // Initialize is called on the chart right after construction. The Label set to
                    // the source Key is what FindControl and SyncFromSnapshot later match on.
                    view = new ScaledChartView(source as DataSource, scene.Context);
                    (view as ScaledChartView).Initialize();
                    view.DebugName = "fmrp";
                    view.Label = source.Key;
                }
                (ItemTools.FindItem(source.PaneId, panes).SecondaryValue as LinearPanel).AddChild(view);

            }

            // Recalculated only after every toolbar view has been added, so each pane measures its
            // final set of children.
            foreach (PaneView pane in panes)
            {
                pane.RecalculateAll();
            }

            // The border is added after the lists' BufferEntries, so it is the frame's last child
            // at this point.
            frame.AddChild(border);

            // AssignZOrder runs before LayoutPanels, which measures the settings, sizes the frame
            // and border, and grows each list's window to the new size.
            AssignZOrder();
            LayoutPanels();

            // The five styling passes follow layout, and each covers both the pane panels and
            // every list that exists.
            ApplyLeftLayout();
            ApplyTopLayout();
            ApplyWidths();
            ResetColors();
            ResetFonts();

            // Runs last because it subscribes only to views that are in the panes at this moment.
            WireEvents();
        }

        /// <summary>
        /// Reveals only the list whose kind equals Settings.ActiveKind and hides the others; if the
        /// active kind's list was never created, every list ends up hidden.
        /// </summary>
        public void UpdateVisibility()
        {
            if (orders != null)
            {
                orders.BufferEntry.State = Settings.ActiveKind == NodeKind2.Orders ? NodeState.revealed : NodeState.hidden;
            }
            if (priceLevels != null)
            {
                priceLevels.BufferEntry.State = Settings.ActiveKind == NodeKind2.PriceLevels ? NodeState.revealed : NodeState.hidden;
            }
            if (tape != null)
            {
                tape.BufferEntry.State = Settings.ActiveKind == NodeKind2.Tape ? NodeState.revealed : NodeState.hidden;
            }

            if (timeSales != null)
            {
                timeSales.BufferEntry.State = Settings.ActiveKind == NodeKind2.TimeSales ? NodeState.revealed : NodeState.hidden;
            }
        }
        /// <summary>
        /// Redraws only the rows currently in the active list's window; items outside the window
        /// have no row to update.
        /// </summary>
        public void Refresh()
        {
            foreach (HybridViewBase row in GetCollection(Settings.ActiveKind).Items)
            {
                ((ITimelineHost)(row as IPaneContent)).UpdateImage();
            }
        }

        /// <summary>
        /// Pushes Styles.LeftStyle into every pane panel through ItemTools.ApplyStyle and into each
        /// existing list through ApplyLeftStyle.
        /// </summary>
        public void ApplyLeftLayout()
        {
            foreach (PaneView pane in panes)
            {
                ItemTools.ApplyStyle(pane.SecondaryValue as LinearPanel, Styles.LeftStyle, true);
            }
            if (orders != null)
            {
                orders.ApplyLeftStyle(Styles.LeftStyle);
            }

            if (priceLevels != null)
            {
                priceLevels.ApplyLeftStyle(Styles.LeftStyle);
            }

            if (tape != null)
            {
                tape.ApplyLeftStyle(Styles.LeftStyle);
            }

            if (timeSales != null)
            {
                timeSales.ApplyLeftStyle(Styles.LeftStyle);
            }
        }

        /// <summary>
        /// Pushes Styles.RightStyle into every pane panel through ItemTools.ResetStyle and into
        /// each existing list through ApplyRightStyle.
        /// </summary>
        public void ApplyTopLayout()
        {
            foreach (PaneView pane in panes)
            {
                ItemTools.ResetStyle(pane.SecondaryValue as LinearPanel, Styles.RightStyle, true);
            }
            if (orders != null)
            {
                orders.ApplyRightStyle(Styles.RightStyle);
            }

            if (priceLevels != null)
            {
                priceLevels.ApplyRightStyle(Styles.RightStyle);
            }

            if (tape != null)
            {
                tape.ApplyRightStyle(Styles.RightStyle);
            }

            if (timeSales != null)
            {
                timeSales.ApplyRightStyle(Styles.RightStyle);
            }
        }

        /// <summary>
        /// Rebuilds each pane at the current Settings.Frame.Size, then calls ResetItems on each
        /// existing list.
        /// </summary>
        public void ApplyWidths()
        {
            foreach (PaneView pane in panes)
            {
                pane.Rebuild(Settings.Frame.Size, true);
            }
            if (orders != null)
            {
                orders.ResetItems();
            }

            if (priceLevels != null)
            {
                priceLevels.ResetItems();
            }

            if (tape != null)
            {
                tape.ResetItems();
            }

            if (timeSales != null)
            {
                timeSales.ResetItems();
            }
        }

        /// <summary>
        /// Calls ItemTools.StartAll on each pane panel and StopItems on each existing list.
        /// </summary>
        public void ResetColors()
        {
            foreach (PaneView pane in panes)
            {
                ItemTools.StartAll(pane.SecondaryValue as LinearPanel);
            }
            if (orders != null)
            {
                orders.StopItems();
            }

            if (priceLevels != null)
            {
                priceLevels.StopItems();
            }

            if (tape != null)
            {
                tape.StopItems();
            }

            if (timeSales != null)
            {
                timeSales.StopItems();
            }
        }

        /// <summary>
        /// Calls ItemTools.StopAll on each pane panel and PauseItems on each existing list.
        /// </summary>
        public void ResetFonts()
        {
            foreach (PaneView pane in panes)
            {
                ItemTools.StopAll(pane.SecondaryValue as LinearPanel);
            }
            if (orders != null)
            {
                orders.PauseItems();
            }

            if (priceLevels != null)
            {
                priceLevels.PauseItems();
            }

            if (tape != null)
            {
                tape.PauseItems();
            }

            if (timeSales != null)
            {
                timeSales.PauseItems();
            }
        }

        /// <summary>
        /// Calls ItemTools.RebuildAll on each pane panel and StartItems on each existing list.
        /// </summary>
        public void ClearCells()
        {
            foreach (PaneView pane in panes)
            {
                ItemTools.RebuildAll(pane.SecondaryValue as LinearPanel);
            }
            if (orders != null)
            {
                orders.StartItems();
            }

            if (priceLevels != null)
            {
                priceLevels.StartItems();
            }

            if (tape != null)
            {
                tape.StartItems();
            }

            if (timeSales != null)
            {
                timeSales.StartItems();
            }
        }

        /// <summary>
        /// Keeps the price list in ascending Value order. A new level is admitted only if it lies
        /// strictly between the first and last row values, or if the list NeedsMoreItems. Levels
        /// outside the window are left for PrependItem and AppendItem to pull in from the group
        /// later.
        /// </summary>
        public void InsertPriceLevel(PageItem level)
        {
            PageItem first = null;
            PageItem last = null;
            // On an empty list, first and last stay null, so only NeedsMoreItems can admit the
            // level.
            if (priceLevels.Items.Count > 0)
            {
                first = (priceLevels.Items[0] as PageView).Item as PageItem;
                last = (priceLevels.Items[priceLevels.Items.Count - 1] as PageView).Item as PageItem;
            }

            // && binds tighter than ||, so NeedsMoreItems alone is enough to admit the level even
            // when it falls outside the range.
            if (first != null && level.Value > first.Value && last != null && level.Value < last.Value || priceLevels.NeedsMoreItems)
            {
                bool inserted = false;
                // Scans from the bottom, and the first row with a smaller Value marks the
                // insertion point at i + 1. Example: rows 10, 20, 30 and level 25: i=2 (30) fails,
                // i=1 (20) matches, so the new row goes at index 2, after 20.
                for (int i = priceLevels.Items.Count - 1; i >= 0; i--)
                {
                    var child = priceLevels.Items[i];
                    var item = (child as PageView).Item as PageItem;
                    if (level.Value > item.Value)
                    {
                        var row = this.CreateRow(NodeKind2.PriceLevels, level) as HybridViewBase;
                        priceLevels.ReplaceItemAt(i + 1, row);
                        inserted = true;
                        break;
                    }
                    else
                    {
                        // Rows passed over by the scan, those with a Value at or above the new
                        // level, have their name label refreshed.
                        if (!inserted)
                            (child as PageView).UpdateNameLabel();
                    }
                }
                // No row has a smaller Value, so the level belongs at the top; for example, 5
                // against rows 10, 20, 30 goes to index 0.
                if (!inserted)
                    priceLevels.ReplaceItemAt(0, this.CreateRow(NodeKind2.PriceLevels, level) as HybridViewBase);

                // Trimming runs only after a row was placed; a rejected level leaves the list
                // untouched.
                priceLevels.TrimItems();
            }
        }

        /// <summary>
        /// Removes the first row whose Value equals the given one exactly and then refills one row
        /// from the nearer end of the window. Nothing happens if no row matches.
        /// </summary>
        public void RemovePriceLevel(decimal value)
        {
            int index = -1;
            for (var i = 0; i < priceLevels.Items.Count; i++)
            {
                var child = priceLevels.Items[i];
                if (((child as PageView).Item as PageItem).Value == value)
                {
                    priceLevels.RemoveItem(child);
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                // Items.Count is already one lower here, so (Count + 1) / 2 is half the original
                // size. Example: with 6 rows and index 2 removed, Count=5 and (5+1)/2=3, so 2<3
                // prepends; removing index 3 appends instead.
                if (index < (priceLevels.Items.Count + 1) / 2)
                {
                    PrependItem(NodeKind2.PriceLevels);
                }
                else
                {
                    AppendItem(NodeKind2.PriceLevels);
                }
            }
        }

        /// <summary>
        /// Matches by exact Value from the bottom, copies only Quantity into the row's existing
        /// item and refreshes that row; a level not in the window is ignored.
        /// </summary>
        public void UpdatePriceLevel(PageItem level)
        {
            for (int i = priceLevels.Items.Count - 1; i >= 0; i--)
            {
                var child = priceLevels.Items[i];
                PageItem item = (child as PageView).Item as PageItem;
                if (level.Value == item.Value)
                {
                    ((IDocumentItem)item).Quantity = ((IDocumentItem)level).Quantity;
                    (child as PageView).RefreshPath();
                    break;
                }
            }
        }

        /// <summary>
        /// Refreshes the name label of every row in the price window without changing any data.
        /// </summary>
        public void ResetPriceLevels()
        {
            foreach (var child in priceLevels.Items)
            {
                (child as PageView).UpdateNameLabel();
            }
        }

        /// <summary>
        /// Removes rows from the end so the indices still to visit stay valid, disposes each one,
        /// then refills from index 0 of the group.
        /// </summary>
        public void ClearPriceLevels()
        {
            for (int i = priceLevels.Items.Count - 1; i >= 0; i--)
            {
                var child = priceLevels.Items[i] as PageView;
                priceLevels.RemoveItem(child);
                child.Dispose();
            }

            FillInitial(NodeKind2.PriceLevels);

        }

        /// <summary>
        /// Keeps the tape in ascending Path order. A new entry is admitted when its Path is greater
        /// than the first row's and at most the last row's, or when the list NeedsMoreItems.
        /// </summary>
        public void InsertTapeRow(FileItem entry)
        {
            FileItem first = null;
            FileItem last = null;
            if (tape.Items.Count > 0)
            {
                first = (tape.Items[0] as FileView).Item as FileItem;
                last = (tape.Items[tape.Items.Count - 1] as FileView).Item as FileItem;
            }

            if (first != null && entry.Path.CompareTo(first.Path) > 0 && last != null && entry.Path.CompareTo(last.Path) <= 0 || tape.NeedsMoreItems)
            {
                bool inserted = false;
                for (int i = tape.Items.Count - 1; i >= 0; i--)
                {
                    var child = tape.Items[i];
                    var item = (child as FileView).Item as FileItem;
                    // Rows with an equal or greater Path are passed over, so a duplicate goes
                    // before existing equals. Example: rows b, c, d and entry d: i=2 (d) fails,
                    // i=1 (c) matches, so the new row goes at index 2, ahead of the existing d.
                    if (entry.Path.CompareTo(item.Path) > 0)
                    {
                        var row = this.CreateRow(NodeKind2.Tape, entry) as HybridViewBase;
                        tape.ReplaceItemAt(i + 1, row);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                    tape.ReplaceItemAt(0, this.CreateRow(NodeKind2.Tape, entry) as HybridViewBase);

                tape.TrimItems();
            }
        }

        /// <summary>
        /// Casts entry to FileItem and removes the first row with the same Path, then refills from
        /// the nearer end using the same half-size rule as RemovePriceLevel.
        /// </summary>
        public void RemoveTapeRow(ContentSource entry)
        {
            int index = -1;
            for (var i = 0; i < tape.Items.Count; i++)
            {
                var child = tape.Items[i];
                if (((child as FileView).Item as FileItem).Path == ((FileItem)entry).Path)
                {
                    tape.RemoveItem(child);
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                if (index < (tape.Items.Count + 1) / 2)
                {
                    PrependItem(NodeKind2.Tape);
                }
                else
                {
                    AppendItem(NodeKind2.Tape);
                }
            }
        }

        /// <summary>
        /// Keeps time sales in descending Time order, newest first. A sale is admitted when it is
        /// older than the first row and no older than the last row, or when the list
        /// NeedsMoreItems.
        /// </summary>
        public void InsertTimeSale(TimeItemModel sale)
        {
            TimeItemModel first = null;
            TimeItemModel last = null;
            if (timeSales.Items.Count > 0)
            {
                first = (timeSales.Items[0] as FileView).Item as TimeItemModel;
                last = (timeSales.Items[timeSales.Items.Count - 1] as FileView).Item as TimeItemModel;
            }

            if (first != null && sale.Time < first.Time && last != null && sale.Time >= last.Time || timeSales.NeedsMoreItems)
            {
                bool inserted = false;
                for (int i = timeSales.Items.Count - 1; i >= 0; i--)
                {
                    var child = timeSales.Items[i];
                    var item = (child as FileView).Item as TimeItemModel;
                    // Scans from the bottom for the first row newer than the sale and places the
                    // sale after it. Example: times 50, 40, 30 and sale 35: i=2 (30) fails, i=1
                    // (40) matches, so the sale goes at index 2. A sale not older than any row
                    // goes to index 0.
                    if (sale.Time < item.Time)
                    {
                        var row = this.CreateRow(NodeKind2.TimeSales, sale) as HybridViewBase;
                        timeSales.ReplaceItemAt(i + 1, row);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                    timeSales.ReplaceItemAt(0, this.CreateRow(NodeKind2.TimeSales, sale) as HybridViewBase);

                timeSales.TrimItems();
            }
        }

        /// <summary>
        /// Rows here are read as FileView and matched through FileItem.Path, even though
        /// InsertTimeSale orders them by TimeItemModel.Time.
        /// </summary>
        public void RemoveTimeSale(ContentSource sale)
        {
            int index = -1;
            for (var i = 0; i < timeSales.Items.Count; i++)
            {
                var child = timeSales.Items[i];
                if (((child as FileView).Item as FileItem).Path == ((FileItem)sale).Path)
                {
                    timeSales.RemoveItem(child);
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                if (index < (timeSales.Items.Count + 1) / 2)
                {
                    PrependItem(NodeKind2.TimeSales);
                }
                else
                {
                    AppendItem(NodeKind2.TimeSales);
                }
            }
        }

        /// <summary>
        /// Keeps orders in ascending IDocumentItem.Index order, using the same admission and scan
        /// as InsertTapeRow but comparing Index instead of Path.
        /// </summary>
        public void InsertOrderRow(FileItem order)
        {
            FileItem first = null;
            FileItem last = null;
            if (orders.Items.Count > 0)
            {
                first = (orders.Items[0] as FileView).Item as FileItem;
                last = (orders.Items[orders.Items.Count - 1] as FileView).Item as FileItem;
            }

            if (first != null && ((IDocumentItem)order).Index.CompareTo(((IDocumentItem)first).Index) > 0 && last != null && ((IDocumentItem)order).Index.CompareTo(((IDocumentItem)last).Index) <= 0 || orders.NeedsMoreItems)
            {
                bool inserted = false;
                for (int i = orders.Items.Count - 1; i >= 0; i--)
                {
                    var child = orders.Items[i];
                    var item = (child as FileView).Item as FileItem;
                    if (((IDocumentItem)order).Index.CompareTo(((IDocumentItem)item).Index) > 0)
                    {
                        var row = this.CreateRow(NodeKind2.Orders, order) as HybridViewBase;
                        orders.ReplaceItemAt(i + 1, row);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                    orders.ReplaceItemAt(0, this.CreateRow(NodeKind2.Orders, order) as HybridViewBase);

                orders.TrimItems();
            }
        }

        /// <summary>
        /// Removes the first order row with a matching Path, then refills from the nearer end using
        /// the half-size rule from RemovePriceLevel.
        /// </summary>
        public void RemoveOrderRow(FileItem order)
        {
            int index = -1;
            for (var i = 0; i < orders.Items.Count; i++)
            {
                var child = orders.Items[i];
                if (((child as FileView).Item as FileItem).Path == order.Path)
                {
                    orders.RemoveItem(child);
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                if (index < (orders.Items.Count + 1) / 2)
                {
                    PrependItem(NodeKind2.Orders);
                }
                else
                {
                    AppendItem(NodeKind2.Orders);
                }
            }
        }

        /// <summary>
        /// Reapplies state on every row in the orders window, for example after the selection
        /// changes; it does nothing when there is no orders list.
        /// </summary>
        public void RecalculateOrders()
        {
            if (orders != null)
            {
                for (int i = 0; i < orders.Items.Count; i++)
                {
                    ((orders.Items[i] as FileView)).ApplyState();
                }
            }
        }

        /// <summary>
        /// Pushes source into every row whose Path matches in the time sales, tape and orders
        /// lists. There is no break, so every match in each list is updated, not just the first.
        /// </summary>
        public void UpdateOrderRows(ContentSource source)
        {
            if (timeSales != null)
            {
                for (int i = timeSales.Items.Count - 1; i >= 0; i--)
                {
                    var row = timeSales.Items[i] as FileView;
                    if ((row.Item as FileItem).Path == ((FileItem)source).Path)
                    {
                        row.SetPath(source);
                    }
                }
            }
            if (tape != null)
            {
                for (int i = tape.Items.Count - 1; i >= 0; i--)
                {
                    var row = tape.Items[i] as FileView;
                    if ((row.Item as FileItem).Path == ((FileItem)source).Path)
                    {
                        row.SetPath(source);
                    }
                }
            }
            if (orders != null)
            {
                for (int i = orders.Items.Count - 1; i >= 0; i--)
                {
                    var row = orders.Items[i] as FileView;
                    if ((row.Item as FileItem).Path == ((FileItem)source).Path)
                    {
                        row.SetPath(source);
                    }
                }
            }
        }
        
        /// <summary>
        /// Applies each pending toolbar change to the view whose Label equals the change Key. A
        /// view is revealed only when the change is revealed and not suppressed. Changes with no
        /// matching view are skipped, and all panes are recalculated at the end.
        /// </summary>
        public void SyncFromSnapshot(ChangeQueue<IDirtyState> changes)
        {
            foreach (var change in changes.Pending)
            {
                var view = FindControl(change.Key);
                if (view != null && view.Label == change.Key)
                {
                    if (change.State == NodeState.revealed && !change.IsSuppressed)
                    {
                        view.State = NodeState.revealed;
                    }
                    else
                    {
                        view.State = NodeState.hidden;
                    }

                    if (view is CardView)
                    {
                        var card = view as CardView;
                        // Assumes every change matched to a card is a CommandItem, since
                        // command.Text is read below without a null check.
                        var command = change as CommandItem;
                        // ApplyState runs only when a dirty flag is set, and both flags are
                        // cleared afterwards, so the next sync skips this card unless the change
                        // is dirtied again.
                        if (change.IsDirty || change.IsLabelDirty)
                        {
                            card.ApplyState(change.IsDirty, (change as CommandItem).IsChecked, !(change as CommandItem).IsEnabled, change.IsLabelDirty, change.Caption);
                            change.IsDirty = false;
                            change.IsLabelDirty = false;
                        }

                        // The label text is copied on every sync, whether or not the card was
                        // dirty.
                        card.LabelText = command.Text;

                        // For the four checkable qualities, any direct child of the frame with the
                        // same label is shown when the command is checked and hidden otherwise.
                        if (change.Quality == RenderQuality.check || change.Quality == RenderQuality.toggle || change.Quality == RenderQuality.switched || change.Quality == RenderQuality.option)
                        {
                            foreach (var child in frame.Children)
                            {
                                if (child.Label == change.Key)
                                {
                                    child.State = (change as CommandItem).IsChecked ? NodeState.revealed : NodeState.hidden;
                                }
                            }
                        }
                    }
                    // A DependencyItem change expects its view to be a ShadowedTextLabel and
                    // copies the text from the change read as a LabelSpec.
                    if (change is DependencyItem)
                    {
                        (view as ShadowedTextLabel).Text = ((LabelSpec)(change as DependencyItem)).Text;
                    }
                }
            }
            foreach (PaneView pane in panes)
            {
                pane.RecalculateAll();
            }
        }

        /// <summary>
        /// Measure runs first, and every bound below is read from Settings.Frame afterwards. Each
        /// list then gets the area below a header of ContentLoaders.HeaderHeight, is grown by
        /// FillCollection and is refreshed.
        /// </summary>
        public void LayoutPanels()
        {
            Settings.Measure(Settings.Scale);

            frame.SetBounds(Settings.Frame.Location.X, Settings.Frame.Location.Y, Settings.Frame.Size.Width, Settings.Frame.Size.Height);
            // The border sits at 0,0 inside the frame and matches the frame's size.
            border.SetBounds(0, 0, Settings.Frame.Size.Width, Settings.Frame.Size.Height);

            foreach (PaneView pane in panes)
            {
                pane.UpdateLayout();
            }
            if (orders != null)
            {
                orders.BufferEntry.SetBounds(0, (double)ContentLoaders.HeaderHeight, Settings.Frame.Size.Width, Settings.Frame.Size.Height - ContentLoaders.HeaderHeight);
                FillCollection(NodeKind2.Orders);
                orders.Refresh();
            }

            if (priceLevels != null)
            {
                priceLevels.BufferEntry.SetBounds(0, (double)ContentLoaders.HeaderHeight, Settings.Frame.Size.Width, Settings.Frame.Size.Height - ContentLoaders.HeaderHeight);
                FillCollection(NodeKind2.PriceLevels);
                priceLevels.Refresh();
            }

            if (timeSales != null)
            {
                timeSales.BufferEntry.SetBounds(0, (double)ContentLoaders.HeaderHeight, Settings.Frame.Size.Width, Settings.Frame.Size.Height - ContentLoaders.HeaderHeight);
                FillCollection(NodeKind2.TimeSales);
                timeSales.Refresh();
            }

            if (tape != null)
            {
                tape.BufferEntry.SetBounds(0, (double)ContentLoaders.HeaderHeight, Settings.Frame.Size.Width, Settings.Frame.Size.Height - ContentLoaders.HeaderHeight);
                FillCollection(NodeKind2.Tape);
                tape.Refresh();
            }

        }

        /// <summary>
        /// PrependItem and AppendItem return false only when the list is missing or empty, or when
        /// the window reaches index 0 or the group's last index. So these loops extend the window
        /// to both ends of the group, and an empty list stays empty.
        /// </summary>
        void FillCollection(NodeKind2 kind)
        {
            while (PrependItem(kind)) ;

            while (AppendItem(kind)) ;

            var collection = GetCollection(kind);
            if (collection != null)
            {
                collection.RecalculateValues();
            }
        }

        /// <summary>
        /// Shows or hides the whole panel by switching the frame's state; the lists keep their own
        /// states.
        /// </summary>
        public void SetVisible(bool visible)
        {
            frame.State = visible ? NodeState.revealed : NodeState.hidden;
        }


        /// <summary>
        /// Removes every row in the active list whose item IsMarked, as toggled in
        /// OnSurfaceRefreshed. The i-- makes the row that shifts into slot i get checked too; for
        /// example, marked rows at 1 and 2 are both removed.
        /// </summary>
        public void RemoveDeadRows()
        {
            var collection = GetCollection(Settings.ActiveKind);
            for (int i = 0; i < collection.Items.Count; i++)
            {
                if ((collection.Items[i] as IPaneContent).Item.IsMarked)
                {
                    collection.RemoveItem(collection.Items[i]);
                    i--;
                }
            }

            collection.RecalculateValues();
        }


        /// <summary>
        /// Subscribes five handlers on the row and logs each one. C# multicast events do not
        /// deduplicate, so adding the same shape twice makes each handler run twice.
        /// </summary>
        public void AddShape(IShape shape)
        {
            (shape as IPaneContent).SurfaceRefreshed += OnSurfaceRefreshed;  
            var row = shape as IPaneContent;

            eventLog.Register(nameof(OnSurfaceRefreshed));

            row.Activated += OnRowActivated;
            eventLog.Register(nameof(OnRowActivated));

            row.Split2 += OnRowSplit;
            eventLog.Register(nameof(OnRowSplit));

            row.Merged += OnRowMerged;
            eventLog.Register(nameof(OnRowMerged));

            row.PathChanged += OnRowPathChanged;
            eventLog.Register(nameof(OnRowPathChanged));
        }

        /// <summary>
        /// Mirrors AddShape, detaching the same five handlers and logging each removal.
        /// </summary>
        public void RemoveShape(IShape shape)
        {
            (shape as IPaneContent).SurfaceRefreshed -= OnSurfaceRefreshed; 
            var row = shape as IPaneContent;

            eventLog.Unregister(nameof(OnSurfaceRefreshed));

            row.Activated -= OnRowActivated;
            eventLog.Unregister(nameof(OnRowActivated));

            row.Split2 -= OnRowSplit;
            eventLog.Unregister(nameof(OnRowSplit));

            row.Merged -= OnRowMerged;
            eventLog.Unregister(nameof(OnRowMerged));

            row.PathChanged -= OnRowPathChanged;
            eventLog.Unregister(nameof(OnRowPathChanged));
        }

        /// <summary>
        /// Only cards get a tap handler, while every view in the pane panels gets the long-press
        /// handler.
        /// </summary>
        void WireEvents()
        {
            foreach (var pane in panes)
            {
                foreach (var view in (pane.SecondaryValue as LinearPanel).Children)
                {
                    if (view is CardView)
                    {
                        (view as CardView).SingleTapped += OnCardTapped;
                        eventLog.Register(nameof(OnCardTapped));
                    }
                    view.LongPressed += OnCardLongPressed;
                    eventLog.Register(nameof(OnCardLongPressed));
                }
            }
        }

        /// <summary>
        /// Detaches the pane view handlers set up in WireEvents, plus the threshold handlers on
        /// each existing list.
        /// </summary>
        void UnwireEvents()
        {
            foreach (var pane in panes)
            {
                foreach (var view in (pane.SecondaryValue as LinearPanel).Children)
                {
                    if (view is CardView)
                    {
                        (view as CardView).SingleTapped -= OnCardTapped;
                        eventLog.Unregister(nameof(OnCardTapped));
                    }
                    view.LongPressed -= OnCardLongPressed;
                    eventLog.Unregister(nameof(OnCardLongPressed));
                }
            }

            if (orders != null)
                DetachCollectionEvents(orders);
            if (priceLevels != null)
                DetachCollectionEvents(priceLevels);
            if (tape != null)
                DetachCollectionEvents(tape);
            if (timeSales != null)
                DetachCollectionEvents(timeSales);
        }

        /// <summary>
        /// The sender's Label, which is the toolbar source Key, is passed to the scene as the
        /// target to open.
        /// </summary>
        async void OnCardTapped(object sender, EventArgs e)
        {
            await scene.OpenAsync(((HybridViewBase)sender).Label);
        }

        void OnCardLongPressed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A collection's label is its kind name from CreateCollection, which ParseKind turns back
        /// into the kind, so one handler serves all four lists.
        /// </summary>
        void OnUpperThreshold(object sender, EventArgs e)
        {
            PrependItem(PanelSettings.ParseKind((sender as ElementCollection).label));
        }

        /// <summary>
        /// A collection reaching its lower threshold gets one more row appended from the next group
        /// index.
        /// </summary>
        void OnLowerThreshold(object sender, EventArgs e)
        {
            AppendItem(PanelSettings.ParseKind((sender as ElementCollection).label));
        }

        /// <summary>
        /// Uses the row's Item.Index as a position in the group's Items and flips IsMarked on that
        /// group item, then redraws the row and the whole scene.
        /// </summary>
        void OnSurfaceRefreshed(object sender, EventArgs e)
        {
            IPaneContent row = (sender as IPaneContent);
            NodeKind2 kind = row.Item.Kind;
            ItemGroup group = Settings.GetGroup(kind);
            int index = row.Item.Index;
            group.Items[index].IsMarked = !group.Items[index].IsMarked;

            ((ITimelineHost)row).UpdateImage();
            scene.Refresh();
        }
        /// <summary>
        /// Only price level and order rows react. Selection is single: an already selected item is
        /// left as is, otherwise only the item with the matching Index is selected. Every row in
        /// that list then reapplies its state, and the scene is told which index was picked.
        /// </summary>
        void OnRowActivated(object sender, EventArgs e)
        {
            var row = sender as IPaneContent;
            NodeKind2 kind = row.Item.Kind;

            if (kind == NodeKind2.PriceLevels || kind == NodeKind2.Orders)
            {
                ItemGroup group = Settings.GetGroup(kind);
                int index = row.Item.Index;
                if (!group.Items[index].IsSelected)
                {
                    foreach (IDocumentItem item in group.Items)
                    {
                        item.IsSelected = item.Index == index;
                    }
                }

                foreach (var child in GetCollection(kind).Items)
                {
                    ((ITimelineHost)(child as IPaneContent)).ApplyState();
                }

                if (kind == NodeKind2.PriceLevels)
                {
                    scene.SelectPage(index);
                }
                else if (kind == NodeKind2.Orders)
                {
                    scene.SelectFile(index);
                }
            }
        }

        void OnRowSplit(object sender, EventArgs e)
        {

        }

        void OnRowMerged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// With UsePathNames set, the group item is read as a FileItem and renamed by Path for any
        /// kind. Otherwise only price levels are renamed, keyed by Value, and other kinds ignore
        /// the edit.
        /// </summary>
        void OnRowPathChanged(object sender, TooltipEventArgs e)
        {
            IPaneContent row = sender as IPaneContent;
            NodeKind2 kind = row.Item.Kind;
            ItemGroup group = Settings.GetGroup(kind);
            int index = row.Item.Index;
            if (Settings.UsePathNames)
            {
                string path = (group.Items[index] as FileItem).Path;
                string text = e.Text;
                scene.RenamePath(path, text);
            }
            else if (kind == NodeKind2.PriceLevels)
            {
                decimal value = (group.Items[index] as PageItem).Value;
                string text = e.Text;
                scene.RenameValue(value, text);
            }
        }

        /// <summary>
        /// Only the border gets an explicit z-index; no other child's ZIndex is set in this class.
        /// </summary>
        void AssignZOrder()
        {
            border.ZIndex = 103;
        }

        /// <summary>
        /// Searches the pane panels in pane order and returns the first toolbar view whose Label
        /// matches, or null. List rows are not searched.
        /// </summary>
        HybridViewBase FindControl(string key) 
        {
            HybridViewBase found = null;
            foreach (PaneView pane in panes)
            {
                foreach (HybridViewBase view in (pane.SecondaryValue as LinearPanel).Children)
                {
                    if (view.Label == key)
                    {
                        found = view;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Adds the group item just before the window's first row. Example: if the first row's
        /// Index is 5, a row for item 4 goes to position 0; at Index 0 it returns false. Only
        /// prepending adjusts the buffer, by GetBufferTotal() plus the new row's Height.
        /// </summary>
        bool PrependItem(NodeKind2 kind)
        {
            bool added = false;
            ElementCollection collection = GetCollection(kind);
            if (collection != null)
            {
                HybridViewBase first = collection.FirstItem;
                ItemGroup group = Settings.GetGroup(kind);
                if (first != null)
                {
                    int previous = (first as IPaneContent).Item.Index - 1;
                    if (previous >= 0)
                    {
                        IDocumentItem item = group.Items[previous];
                        HybridViewBase row = CreateRow(kind, item) as HybridViewBase;
                        collection.ReplaceItemAt(0, row);
                        collection.ShiftBuffer(collection.GetBufferTotal() + row.Height);
                        collection.RecalculateValues();
                        added = true;
                    }
                }
            }

            return added;
        }

        /// <summary>
        /// Adds the group item just after the window's last row. Example: last Index 9 in a group
        /// of 10 gives next=10, which is not less than 10, so it returns false.
        /// </summary>
        bool AppendItem(NodeKind2 kind)
        {
            var added = false;
            var collection = GetCollection(kind);
            if (collection != null)
            {
                var last = collection.LastItem;
                ItemGroup group = Settings.GetGroup(kind);
                if (last != null)
                {
                    var next = (last as IPaneContent).Item.Index + 1;
                    if (next < group.Items.Count)
                    {
                        var item = group.Items[next];
                        collection.AddItem(CreateRow(kind, item) as HybridViewBase);
                        collection.RecalculateValues();
                        added = true;

                    }
                }
            }
            return added;
        }

        /// <summary>
        /// Returns null for a kind whose list was not created or for any kind other than the four
        /// handled here.
        /// </summary>
        ElementCollection GetCollection(NodeKind2 kind)
        {
            if (kind == NodeKind2.Orders)
                return orders;
            if (kind == NodeKind2.PriceLevels)
                return priceLevels;

            if (kind == NodeKind2.Tape)
                return tape;

            if (kind == NodeKind2.TimeSales)
                return timeSales;

            return null;
        }

        /// <summary>
        /// Kinds other than the four handled here are ignored.
        /// </summary>
        void SetCollection(NodeKind2 kind, ElementCollection collection)
        {
            if (kind == NodeKind2.Orders)
                orders = collection;
            else if (kind == NodeKind2.PriceLevels)
                priceLevels = collection;
            else if (kind == NodeKind2.Tape)
                tape = collection;
            else if (kind == NodeKind2.TimeSales)
                timeSales = collection;
        }

        /// <summary>
        /// The label is set to the kind's name so the threshold handlers can recover the kind. The
        /// BufferEntry is added to the frame and events are attached before the list is stored.
        /// </summary>
        void CreateCollection(NodeKind2 kind)
        {
            ElementCollection collection = new ElementCollection(scene.Context, this);
            collection.autoRescale = true;
            collection.LeftStyle = Styles.LeftStyle;
            collection.RightStyle = Styles.RightStyle;
            collection.label = kind.ToString();

            collection.BufferEntry.DebugName = kind + "qfpn";

            collection.BufferEntry.SetBounds(0, (double)ContentLoaders.HeaderHeight, Settings.Frame.Size.Width, Settings.Frame.Size.Height - ContentLoaders.HeaderHeight);
            frame.AddChild(collection.BufferEntry);
            AttachCollectionEvents(collection);
            SetCollection(kind, collection);
        }

        /// <summary>
        /// MaxWidth is taken from the frame width at the time the row is created.
        /// </summary>
        PageView CreatePageView(IDocumentItem item)
        {
            var level = item as PageItem;
            var context = new PageContext();
            ((IDocumentContext)context).MaxWidth = Settings.Frame.Size.Width;
            var view = new PageView(level, context, scene.Context); 
            view.Initialize();
            return view;
        }

        FileView CreateFileView(IDocumentItem item)
        {
            var file = item as FileItem;
            var context = new FileContext();
            ((IDocumentContext)context).MaxWidth = Settings.Frame.Size.Width;
            var view = new FileView(file, context, scene.Context);
            view.Initialize();
            return view;
        }

        /// <summary>
        /// Price levels get PageViews and every other kind gets FileViews. Each row is given
        /// LeftStyle as its current state and RightStyle as its pending state.
        /// </summary>
        IPaneContent CreateRow(NodeKind2 kind, IDocumentItem item)
        {
            IPaneContent row;
            if (kind == NodeKind2.PriceLevels)
            {
                row = CreatePageView(item);
            }
            else
            {
                row = CreateFileView(item);
            }

            ((ITimelineHost)row).SetCurrentState(Styles.LeftStyle, false, true);
            ((ITimelineHost)row).SetPendingState(Styles.RightStyle, true, true);

            return row;
        }

        /// <summary>
        /// Fills from index 0 of the group until the list no longer NeedsMoreItems. An empty group
        /// leaves the list empty, and PrependItem and AppendItem cannot grow it because they need a
        /// first or last row. The list must already exist.
        /// </summary>
        void FillInitial(NodeKind2 kind)
        {
            ItemGroup group = Settings.GetGroup(kind);

            var collection = GetCollection(kind);
            foreach (IDocumentItem item in group.Items)
            {
                if (!collection.NeedsMoreItems)
                    break;
                collection.AddItem(CreateRow(kind, item) as HybridViewBase);
            }

            collection.RecalculateValues();
        }

        /// <summary>
        /// Both threshold handlers are attached and logged so that UnwireEvents can detach them
        /// later.
        /// </summary>
        void AttachCollectionEvents(ElementCollection collection)
        {
            collection.LowerThresholdReached += OnLowerThreshold;
            eventLog.Register(nameof(OnLowerThreshold));

            collection.UpperThresholdReached += OnUpperThreshold;
            eventLog.Register(nameof(OnUpperThreshold));
        }

        void DetachCollectionEvents(ElementCollection collection)
        {
            collection.LowerThresholdReached -= OnLowerThreshold;
            eventLog.Unregister(nameof(OnLowerThreshold));

            collection.UpperThresholdReached -= OnUpperThreshold;
            eventLog.Unregister(nameof(OnUpperThreshold));
        }

        #region IDisposable Support
        /// <summary>
        /// Makes Dispose idempotent, so a second call or a later finalizer run does nothing.
        /// </summary>
        private bool disposed = false;

        public void Dispose()
        {
            // SuppressFinalize follows the full teardown, so the finalizer does not run again
            // afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed teardown happens only when disposing is true. It unwires handlers first, then
        /// removes and disposes the border, the pane children, the pane scroll panels and the
        /// lists, disposes the frame last, and finally releases the event log dump.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    UnwireEvents();

                    frame.RemoveChild(border);
                    border.Dispose();

                    foreach (var pane in panes)
                    {
                        // Always removing Children[0] until the panel is empty avoids changing the
                        // collection while it is being enumerated.
                        while ((pane.SecondaryValue as LinearPanel).Children.Count > 0)
                        {
                            var child = (pane.SecondaryValue as LinearPanel).Children[0];
                            (pane.SecondaryValue as LinearPanel).RemoveChild(child);
                            if (child is CardView)
                            {
                                (child as CardView).Dispose();
                            }
                            else if (child is ScaledChartView)
                            {
                                (child as ScaledChartView).Dispose();
                            }
                        }

                        // Each pane's scroll panel is detached from the frame and its ItemValue
                        // cleared once its children are gone.
                        frame.RemoveChild(pane.PrimaryValue as ScrollPanel);
                        pane.ItemValue = null;
                    }

                    if (orders != null)
                    {
                        frame.RemoveChild(orders.BufferEntry);
                        orders.Dispose();
                    }
                    if (priceLevels != null)
                    {
                        frame.RemoveChild(priceLevels.BufferEntry);
                        priceLevels.Dispose();
                    }
                    if (tape != null)
                    {
                        frame.RemoveChild(tape.BufferEntry);
                        tape.Dispose();
                    }
                    if (timeSales != null)
                    {
                        frame.RemoveChild(timeSales.BufferEntry);
                        timeSales.Dispose();
                    }
                    frame.Dispose();

                    // Runs after all handlers are detached, so the dump reflects the full register
                    // and unregister history.
                    ConsoleLogger.Release(eventLog.Dump());
                }

                disposed = true;
            }
        }

        /// <summary>
        /// The finalizer path only sets the disposed flag, because touching other managed objects
        /// during finalization is not reliable.
        /// </summary>
        ~PageCachePanel()
        {
            Dispose(false);
        }
        #endregion



    }
}
