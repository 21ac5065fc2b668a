/*
 * Builds a schedule surface with two parts: panes of card and chart cells taken from the model's
 * content items, and a scrolling list of timeline rows kept in an ElementCollection that holds
 * only the rows near the visible window. Initialize must run first, because every other member
 * reads the presenter, panes, rows or surface that it creates. Rows are built from TimelineModel
 * objects by AddRows, TryAddRow and InsertChildRows, and each one is passed through WireRow. Rows
 * are grown as the list scrolls and trimmed when scrolling stops. Row events are forwarded as
 * ContentChanged, RowSelected, RowActivated, RowFocused and ChildrenLoaded, and the view's own
 * subscriptions are undone when it is disposed.
 */
using System;
using System.Collections.Generic;


namespace DalraVel {
    public class ScheduleView : BaseControl, IUpdatable, System.IDisposable, IChartView {

        /// <summary>
        /// Records the name of each handler as it is subscribed or unsubscribed; Dispose passes its
        /// Dump to ConsoleLogger.Release.
        /// </summary>
        private EventLog eventLog;
        /// <summary>
        /// Root container for the view, exposed through Surface; Initialize adds the rows' buffer
        /// entry and focusFrame to it as children.
        /// </summary>
        private ContainerFrame surface;
        /// <summary>
        /// A blue border, two units wide with a transparent fill, covering the whole frame at 0,0;
        /// it is created disabled.
        /// </summary>
        private BorderedFrame focusFrame;
        /// <summary>
        /// Holds the timeline rows; every member that reads Items casts each one to
        /// TimelineControl, so only TimelineControl rows may be added.
        /// </summary>
        private ElementCollection rows;
        private ScenePresenter presenter;
        /// <summary>
        /// Each pane's SecondaryValue is used as the LinearPanel holding cards and charts, and its
        /// PrimaryValue as a ScrollPanel that Dispose removes from the surface.
        /// </summary>
        private System.Collections.Generic.List<PaneView> panes;
        /// <summary>
        /// Set at the end of Dispose(bool) so that cleanup runs at most once.
        /// </summary>
        private bool disposed;

        #region property

        /// <summary>
        /// Read through the presenter, so it is unavailable until Initialize has assigned
        /// presenter.
        /// </summary>
        private ScheduleModel Model {
            get {
                return presenter.Model;
            }
        }

        /// <summary>
        /// Supplies LeftStyle, RightStyle, Settings and the IsBusy flag that several row handlers
        /// check before doing anything.
        /// </summary>
        private RenderWrapper Renderer {
            get {
                return presenter.Styles;
            }
        }

        public object Surface {
            get {
                return surface;
            }
        }

        /// <summary>
        /// Scans the rows in order and returns the SelectedItem of the first row that has one;
        /// returns null when there are no rows or no row has a selection.
        /// </summary>
        public Bounds ActiveNode {
            get {
                Bounds result = null;
                foreach (HybridViewBase cell in rows.Items) {
                    result = (cell as TimelineControl).SelectedItem;
                    if (result != null) {
                        break;
                    }
                }

                return result;
            }
        }

        #endregion property


        #region event

        /// <summary>
        /// Raised when any wired row invalidates and when the surface is double-tapped.
        /// </summary>
        public event System.EventHandler<System.EventArgs> ContentChanged;

        /// <summary>
        /// Subscribed to each row's Invalidated event in WireRow, so every wired row can raise
        /// ContentChanged.
        /// </summary>
        private void OnRowInvalidated(object sender, System.EventArgs e) {
            if (ContentChanged != null) {
                ContentChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Raised at the end of OnRowPageChanged, after InsertChildRows has placed the page's
        /// children.
        /// </summary>
        public event System.EventHandler<System.EventArgs> ChildrenLoaded;

        /// <summary>
        /// RowSelected, RowActivated and RowFocused are raised with the row's TimelineModel as the
        /// sender rather than this view.
        /// </summary>
        public event System.EventHandler<System.EventArgs> RowSelected;

        public event System.EventHandler<System.EventArgs> RowActivated;

        public event System.EventHandler<System.EventArgs> RowFocused;

        #endregion event

        #region public

        /// <summary>
        /// The order of steps matters. The presenter is stored first because Model and Renderer
        /// read through it. Panes must exist before cells are added to them. Rows must exist before
        /// ApplyStyles, which iterates rows without a null check. WireEvents runs last because it
        /// subscribes to the rows, the surface and the cards created above.
        /// </summary>
        public void Initialize(ScenePresenter scenePresenter) {
            eventLog = new EventLog();

            presenter = scenePresenter;

            surface = new ContainerFrame(presenter.Context);
            surface.DebugName = "ScheduleView-surface";
            surface.SetBackgroundColor2(ColorConverter.GetColor(NamedColor.Black), 0.8);
            // The surface is placed with SetBounds and then given the same frame through
            // ResetBounds.
            surface.SetBounds(Model.Frame.Location.X, Model.Frame.Location.Y,
                Model.Frame.Size.Width, Model.Frame.Size.Height);
            surface.ResetBounds(Model.Frame.Location.X,
                Model.Frame.Location.Y,
                Model.Frame.Size.Width, Model.Frame.Size.Height);

            focusFrame = new BorderedFrame(presenter.Context);
            focusFrame.DebugName = "focusFrame";
            focusFrame.SetBounds(0, 0, Model.Frame.Size.Width, Model.Frame.Size.Height);
            focusFrame.SetStrokeColor(NamedColor.Blue);
            focusFrame.SetStrokeWidth(2);
            focusFrame.SetFillColor(NamedColor.Transparent);
            focusFrame.Enabled = false;

            // The panes are collected from the presenter against the surface; the loop below looks
            // panes up by each item's PaneId.
            panes = ItemTools.CollectItems(presenter.Panes, surface);



            // Only CommandItem, which becomes a CardView, and DataSource, which becomes a
            // ScaledChartView, create a cell, and cell.Label is set right after, so every content
            // item is expected to be one of these two types.
            foreach (IDirtyState item in Model.Content.Items) {
                HybridViewBase cell = null;
                if (item is CommandItem) {
                    cell = new CardView(item as CommandItem, presenter.Context);
                    (cell as CardView).BuildLayers();
                    cell.DebugName = "card";
                }
                else if (item is DataSource) {
                    cell = new ScaledChartView(item as DataSource, presenter.Context);
                    (cell as ScaledChartView).Initialize();
                    cell.DebugName = "chart:" + item.Key;
                }
                // The Label stores the item key; FindCell and OnCardTapped both depend on it
                // matching the key. The cell is then added to the LinearPanel of the pane whose id
                // equals item.PaneId.
                cell.Label = item.Key;
                (ItemTools.FindItem(item.PaneId, panes).SecondaryValue as LinearPanel).AddChild(cell);
            }

            // Panes are refreshed once, after all cells have been added.
            foreach (PaneView pane in panes) {
                pane.Refresh();
            }

            #region draw Appliance

            rows = new ElementCollection(presenter.Context, this);
            rows.autoRescale = true;
            rows.BufferEntry.DebugName = "rows";
            // In editing mode the row buffer covers the whole frame; otherwise it starts one
            // RowHeight down and is one RowHeight shorter. For example, with a frame height of 600
            // and a RowHeight of 40, the buffer is placed at y 40 with height 560.
            if (Model.IsEditing) {
                rows.SetBufferRange(0, 0,
                Model.Frame.Size.Width,
                Model.Frame.Size.Height);
            }
            else {
                rows.SetBufferRange(0, ContentLoaders.RowHeight,
                    Model.Frame.Size.Width,
                    Model.Frame.Size.Height - ContentLoaders.RowHeight);
            }
            // The offset is synced from the new buffer range before RebuildRows creates the first
            // rows.
            rows.SyncOffsetFromBuffer();
            RebuildRows();

            #endregion draw Appliance

            // The focus frame's ZIndex of 103 is well above the ZIndex of 2 that AddRows gives
            // each row.
            surface.AddChild(rows.BufferEntry);
            surface.AddChild(focusFrame);
            focusFrame.ZIndex = 103;

            ApplyLeftLayout();
            ApplyRightLayout();
            ApplyBounds();
            ApplyStyles();
            ApplyCellStyles();

            WireEvents();
        }

        /// <summary>
        /// For each pending item, the cell with a matching Label is looked up across all panes, and
        /// items with no cell are skipped.
        /// </summary>
        public void ApplyItemChanges(ChangeQueue<IDirtyState> changes) {
            foreach (IDirtyState item in changes.Pending) {
                HybridViewBase cell = FindCell(item.Key);
                if (cell != null) {
                    if (cell.Label == item.Key) {
                        // A cell is shown only when the item's State is Visible and the item is
                        // not IsHidden; any other combination hides it.
                        if (item.State == NodeState.Visible && !item.IsHidden) {
                            cell.State = NodeState.Visible;
                        }
                        else {
                            cell.State = NodeState.Hidden;
                        }
                        if (cell is CardView) {
                            var card = cell as CardView;
                            var command = item as CommandItem;
                            // ApplyState runs only when a dirty flag is set, and both flags are
                            // cleared afterwards so the next batch skips the card unless the flags
                            // are set again. LabelText is copied on every pass.
                            if (item.IsDirty || item.IsLabelDirty) {
                                card.ApplyState(item.IsDirty, (item as CommandItem).IsChecked, !(item as CommandItem).IsEnabled, item.IsDirty, item.Caption);
                                item.IsDirty = false; item.IsLabelDirty = false;
                            }
                            card.LabelText = command.Text;
                        }
                        // For a DependencyItem the cell is treated as a ShadowedTextLabel and
                        // receives the item's text.
                        if (item is DependencyItem) {
                            (cell as ShadowedTextLabel).Text = (item as DependencyItem).Text;
                        }
                    }
                }
            }

            // All panes are refreshed once after the whole batch, not per item.
            foreach (PaneView pane in panes) {
                pane.Refresh();
            }
        }

        /// <summary>
        /// CollapseRows and ExpandRows only forward a call to each existing row; neither one adds
        /// or removes rows.
        /// </summary>
        public void CollapseRows() {
            foreach (HybridViewBase cell in rows.Items) {
                (cell as TimelineControl).UpdatePageCaption();
            }
        }

        public void ExpandRows() {
            foreach (HybridViewBase cell in rows.Items) {
                (cell as TimelineControl).UpdateHeaderState();
            }
        }

        /// <summary>
        /// Each row is removed from index 0 through RemoveRowAt, which unwires and disposes it.
        /// Rows are then rebuilt from the top-level timelines until the collection stops needing
        /// items. Unlike RebuildRows, this does not call RecalculateValues afterwards.
        /// </summary>
        public void ReloadRows() {
            while (rows.Items.Count > 0) {
                RemoveRowAt(0);
            }

            foreach (TimelineModel timeline in Model.Timelines) {
                AddRows(timeline);
            }
        }

        public void ResetSurface() {
        }

        /// <summary>
        /// The frame is recomputed from the orientation first, because every bounds call below
        /// reads Model.Frame.
        /// </summary>
        public void Relayout() {
            Model.UpdateFrame(Model.Orientation);

            surface.SetBounds(Model.Frame.Location.X, Model.Frame.Location.Y, Model.Frame.Size.Width, Model.Frame.Size.Height);
            focusFrame.SetBounds(0, 0, Model.Frame.Size.Width, Model.Frame.Size.Height);

            foreach (PaneView pane in panes) {
                pane.UpdateLayout();
            }

            // Uses the same buffer rule as Initialize: the full frame in editing mode, and
            // otherwise a buffer shortened by one RowHeight at the top.
            if (Model.IsEditing) {
                rows.SetBufferRange(0, 0,
                Model.Frame.Size.Width,
                Model.Frame.Size.Height);
            }
            else {
                rows.SetBufferRange(0, ContentLoaders.RowHeight,
                Model.Frame.Size.Width,
                Model.Frame.Size.Height - ContentLoaders.RowHeight);
            }

            // The rows are pruned and refilled to match the new buffer size.
            PruneRows();
        }

        public void SetSurfaceVisible(bool visible) {
            surface.State = visible ? NodeState.Visible : NodeState.Hidden;
        }

        /// <summary>
        /// Adds rows without removing the existing ones. AddRows descends into expanded pages and
        /// stops as soon as the collection no longer needs items.
        /// </summary>
        public void RebuildRows() {
            foreach (TimelineModel timeline in Model.Timelines) {
                AddRows(timeline);
            }
            rows.RecalculateValues();
        }

        /// <summary>
        /// Pushes the model's ruler settings into each row and re-lays it out. It then stores the
        /// row's TotalExtent in the named-value map under its caption; InsertChildRows checks that
        /// map to tell whether a timeline already has a row.
        /// </summary>
        public void RefreshRowProperties() {
            foreach (HybridViewBase cell in rows.Items) {
                TimelineControl row = cell as TimelineControl;
                row.SetRulerData(Model.RulerData);
                row.SetRulerDirection(Model.RulerDirection);
                row.SetRulerOffset(Model.RulerOffset);

                row.SetRulerRange(Model.RulerStart.Color,
                    Model.RulerEnd.Color, Model.RulerMin, Model.RulerMax);

                row.LayoutControls();

                rows.SetNamedValue(row.Caption, row.TotalExtent);
            }
            rows.RecalculateValues();
        }

        /// <summary>
        /// Runs in three steps. First it drops rows whose timeline is null or no longer reachable
        /// from the root page. Next it cuts the list down to a single row. Finally FillRows grows
        /// the list again from the remembered first and last timelines. If pruning empties the
        /// list, first and last keep the values read before pruning.
        /// </summary>
        public void PruneRows() {
            TimelineModel first = null;
            TimelineModel last = null;

            int count = rows.Items.Count;
            if (count > 0) {
                first = (rows.Items[0] as TimelineControl).Source;
                last = (rows.Items[count - 1] as TimelineControl).Source;
            }

            // After a removal the next row moves into slot i, so i and count both step back to
            // avoid skipping it. An empty Path marks a top-level timeline, which is kept.
            // IsPathVisible walks a copy of timeline.Path.
            for (int i = 0; i < count; i++) {
                TimelineModel timeline = (rows.Items[i] as TimelineControl).Source;
                if (timeline != null && (timeline.Path.Count == 0 || (timeline.Path.Count > 0 && this.IsPathVisible(timeline.Key, new List<string>(timeline.Path), presenter.Model.Timelines[0] as PageModel)))) {

                } else {
                    RemoveRowAt(i);
                    count--;
                    i--;
                }
            }

            // first and last are read again so that the fill starts from rows that survived
            // pruning.
            count = rows.Items.Count;
            if (count > 0) {
                first = (rows.Items[0] as TimelineControl).Source;
                last = (rows.Items[count - 1] as TimelineControl).Source;
            }

            // The iterator decrements count and i and then increments i again, so i stays at 1 and
            // count shrinks by one on each pass. This removes the row in slot 1 until only slot 0
            // remains; for example, 4 rows lead to 3 removals.
            for (int i = 1; i < count; count--, i--, i++) {
                RemoveRowAt(i);
            }

            // FillRows adds rows above and below until there is 1.5 rows' worth of slack on each
            // side of the buffer.
            FillRows(first, last);
            rows.RecalculateValues();
        }

        /// <summary>
        /// Places the timelines that follow an expanded page in the slots after that page's row,
        /// reusing existing rows where possible. index stays at -1 when no row has the page's
        /// caption. Because -1 also passes the index &lt; count - 1 test, placement then starts at
        /// slot 0.
        /// </summary>
        public void InsertChildRows(PageModel page) {
            int count = rows.Items.Count;
            int index = -1;
            for (int i = 0; i <= count - 1; i++) {
                if ((rows.Items[i] as TimelineControl).Caption == ((TimelineModel)page).Key) {
                    index = i;
                    break;
                }
            }

            if (index < count - 1) {
                // following is the number of slots after the page's row. Up to that many
                // successors are gathered through GetNext(false), stopping early when GetNext
                // returns null.
                int following = count - index - 1;
                TimelineModel current = page;
                System.Collections.Generic.List<TimelineModel> pending = new System.Collections.Generic.List<TimelineModel>();
                for (int step = 1; step <= following; step++) {
                    TimelineModel next = current.GetNext(false);
                    if (next == null) {
                        break;
                    }
                    pending.Add(next);
                    current = next;
                }

                // surplus counts the slots with no successor to fill them. For example, with 6
                // rows, the page at index 1 and only 3 successors, following is 4 and surplus is
                // 1, so one row is removed from the end.
                int surplus = following - pending.Count;
                for (int offset = 1; offset <= following; offset++) {
                    if (pending.Count == 0) {
                        break;
                    }
                    TimelineModel timeline = pending[0];
                    pending.RemoveAt(0);

                    // A timeline that already has an entry in the named-value map keeps its row,
                    // which is moved to slot index + offset.
                    if (rows.NamedValueMap.ContainsKey(timeline.Key)) {
                        TimelineControl existing = null;
                        foreach (HybridViewBase cell in rows.Items) {
                            if ((cell as TimelineControl).Caption == timeline.Key) {
                                existing = cell as TimelineControl;
                                break;
                            }
                        }
                        if (existing != null) {
                            rows.MoveItem(index + offset, existing);
                        }

                    }
                    else {
                        // Otherwise a new row is built, wired and given the collection's scroll
                        // offset, then placed at index + offset. After that, the row at index +
                        // offset + 1 is unwired, removed and disposed.
                        TimelineControl row = new TimelineControl(timeline, ContentLoaders.GetRowStyle(Model, timeline, Renderer.Settings.DisplayMode),
                            presenter.Context);
                        row.Initialize();

                        WireRow(row);

                        row.SetScrollOffset(rows.Offset);
                        rows.ReplaceItemAt(index + offset, row);
                        RemoveRowAt(index + offset + 1);
                    }
                }

                for (int i = 1; i <= surplus; i++) {
                    RemoveLastRow();
                }

            }
            // Both anchors are null here, because TryAddRow only reads the anchor when the list is
            // empty.
            FillRows(null, null);

            rows.RecalculateValues();
        }

        #region Size

        /// <summary>
        /// The null check guards only the rows part; panes must already be set, so this cannot run
        /// before Initialize.
        /// </summary>
        public void ApplyLeftLayout() {
            foreach (PaneView pane in panes) {
                ItemTools.ApplyStyle(pane.SecondaryValue as LinearPanel, Renderer.LeftStyle, true);
            }
            if (rows != null) {
                rows.ApplyLeftStyle(Renderer.LeftStyle);
            }
        }

        public void ApplyRightLayout() {
            foreach (PaneView pane in panes) {
                ItemTools.ResetStyle(pane.SecondaryValue as LinearPanel, Renderer.RightStyle, true);
            }
            if (rows != null) {
                rows.ApplyRightStyle(Renderer.RightStyle);
            }
        }

        /// <summary>
        /// Each pane is rebuilt to the current frame size, and then the row items are reset.
        /// </summary>
        public void ApplyBounds() {
            foreach (PaneView pane in panes) {
                pane.Rebuild(Model.Frame.Size, true);
            }
            if (rows != null) {
                rows.ResetItems();
            }
        }

        #endregion Size

        #region Color

        /// <summary>
        /// ApplyStyles calls StartAll on each pane panel and refreshes every row, while
        /// ApplyCellStyles calls StopAll. Initialize calls them in that order, one after the other.
        /// </summary>
        public void ApplyStyles() {
            foreach (PaneView pane in panes) {
                ItemTools.StartAll(pane.SecondaryValue as LinearPanel);
            }

            foreach (HybridViewBase cell in rows.Items) {
                (cell as TimelineControl).Refresh();
            }
        }

        public void ApplyCellStyles() {
            foreach (PaneView pane in panes) {
                ItemTools.StopAll(pane.SecondaryValue as LinearPanel);
            }
        }

        #endregion Color

        #region Opacity

        /// <summary>
        /// The pane panels are rebuilt, and StartItems is called on the rows only if the rows
        /// exist.
        /// </summary>
        public void ApplyFilter() {
            foreach (PaneView pane in panes) {
                ItemTools.RebuildAll(pane.SecondaryValue as LinearPanel);
            }
            if (rows != null) {
                rows.StartItems();
            }
        }

        #endregion Opacity

        #endregion public

        #region private

        #region sub control event

        #region explorer

        /// <summary>
        /// Enables Tap and DoubleTap on the surface before subscribing its tap handlers. Only cards
        /// present in the panes at this moment get OnCardTapped, and each subscription is logged by
        /// handler name. UnwireEvents must mirror this list exactly.
        /// </summary>
        private void WireEvents() {
            rows.ValueChanged += this.OnRowsScrolled;
            eventLog.Register("OnRowsScrolled");

            rows.Exhausted += this.OnRowsExhausted;
            eventLog.Register("OnRowsExhausted");

            surface.UpdateAll(new List<CommandKind>() { CommandKind.Tap, CommandKind.DoubleTap });

            surface.SingleTapped += this.OnSurfaceTapped;
            eventLog.Register("OnSurfaceTapped");

            surface.DoubleTapped += this.OnSurfaceDoubleTapped;
            eventLog.Register("OnSurfaceDoubleTapped");

            foreach (PaneView pane in panes) {
                foreach (HybridViewBase cell in (pane.SecondaryValue as LinearPanel).Children) {
                    if (cell is CardView) {
                        (cell as CardView).SingleTapped += this.OnCardTapped;
                        eventLog.Register("OnCardTapped");
                    }
                }

            }
        }

        /// <summary>
        /// Called from Dispose; it removes the same handlers that WireEvents added, in the same
        /// order.
        /// </summary>
        private void UnwireEvents() {
            rows.ValueChanged -= this.OnRowsScrolled;
            eventLog.Unregister("OnRowsScrolled");

            rows.Exhausted -= this.OnRowsExhausted;
            eventLog.Unregister("OnRowsExhausted");

            surface.SingleTapped -= this.OnSurfaceTapped;
            eventLog.Unregister("OnSurfaceTapped");

            surface.DoubleTapped -= this.OnSurfaceDoubleTapped;
            eventLog.Unregister("OnSurfaceDoubleTapped");

            foreach (PaneView pane in panes) {
                foreach (HybridViewBase cell in (pane.SecondaryValue as LinearPanel).Children) {
                    if (cell is CardView) {
                        (cell as CardView).SingleTapped -= this.OnCardTapped;
                        eventLog.Unregister("OnCardTapped");
                    }
                }

            }
        }

        #region Trackball

        private void OnSurfaceTapped(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// A double tap on the surface is reported in the same way as a row invalidation.
        /// </summary>
        private void OnSurfaceDoubleTapped(object sender, System.EventArgs e) {
            if (ContentChanged != null) {
                ContentChanged(this, new System.EventArgs());
            }
        }

        #endregion Trackball

        #region scroll

        /// <summary>
        /// While scrolling, offset is the distance scrolled above the buffer top, and the space
        /// below is item count × RowHeight − offset − buffer height, which assumes every row is
        /// RowHeight tall. For example, with RowHeight 40, 20 rows, offset 310 and buffer height
        /// 440, the space below is 50, which is under 60, so one row is added at the bottom. When
        /// scrolling stops, the surplus rows are trimmed instead.
        /// </summary>
        private void OnRowsScrolled(object sender, ScrollEventArgs e) {
            if (!e.IsStopped) {
                double offset = rows.GetBufferTotal();
                double top = offset;

                if (rows.Items.Count * ContentLoaders.RowHeight - offset - rows.BufferEntry.Height < ContentLoaders.RowHeight * 1.5) {
                    TryAddRow(Direction.Down, null);
                }

                if (top < (ContentLoaders.RowHeight * 1.5)) {
                    TryAddRow(Direction.Up, null);
                }

            }
            else {
                TrimRows();
            }
            rows.FlushBuffer();
        }

        private void OnRowsExhausted(object sender, System.EventArgs e) {

        }

        #endregion scroll

        #region expander

        /// <summary>
        /// Nothing happens while the renderer is busy. Children are loaded only for a page that is
        /// expanded but not yet loaded, with page.Level + 1 passed for both level arguments and the
        /// settings' token. After loading, rows whose source kind is Loading refresh their page
        /// state. The caption update, InsertChildRows and ChildrenLoaded run whether or not a load
        /// took place.
        /// </summary>
        private async void OnRowPageChanged(object sender, System.EventArgs e) {
            if (!Renderer.IsBusy()) {
                TimelineControl row = sender as TimelineControl;
                PageModel page = presenter.FindPage(row.Caption);
                if (page.IsExpanded && !page.IsLoaded) {
                    MediaKind kind = ViewUtils.GetMediaKind(Renderer.Settings.DisplayMode);
                    var request = ViewUtils.CreateHandler(page.Id, kind);

                    await ContentLoaders.Loader.LoadChildrenAsync(request, page, page.Children, page.Level + 1, page.Level + 1,
                        null, true, Renderer.Settings.Token);

                    foreach (HybridViewBase cell in this.rows.Items) {
                        if ((cell as TimelineControl).Source.Kind == MediaKind.Loading) {
                            (cell as TimelineControl).UpdatePageState();
                        }
                    }
                }
                row.UpdatePageCaption();
                this.InsertChildRows(page);

                if (this.ChildrenLoaded != null) {
                    this.ChildrenLoaded(this, new System.EventArgs());
                }
            }
        }

        #endregion expander

        #region drag

        /// <summary>
        /// Unlike the right-panel and scroll handlers, this one is suppressed while the renderer is
        /// busy.
        /// </summary>
        private void OnRowLeftPanelChanged(object sender, System.EventArgs e) {
            if (!Renderer.IsBusy() && RowSelected != null) {
                RowSelected((sender as TimelineControl).Source, new System.EventArgs());
            }
        }

        #endregion drag

        #region ctx

        private void OnRowRightPanelChanged(object sender, System.EventArgs e) {
            if (RowActivated != null) {
                RowActivated((sender as TimelineControl).Source, new System.EventArgs());
            }
        }

        private void OnRowScrollChanged(object sender, System.EventArgs e) {
            if (RowFocused != null) {
                RowFocused((sender as TimelineControl).Source, new System.EventArgs());
            }
        }

        #endregion ctx

        #region Layer

        /// <summary>
        /// Opens the target by the card's Label, which Initialize set to the content item's key.
        /// </summary>
        private async void OnCardTapped(object sender, System.EventArgs e) {
            await presenter.OpenAsync((sender as HybridViewBase).Label);
        }

        #endregion Layer

        #endregion explorer

        #region panel

        #region pencil

        /// <summary>
        /// Acts only in editing mode, while the renderer is idle, and for a selected timeline with
        /// Level of 0 or more. The presenter makes that timeline active and returns the previous
        /// one, and the marker moves from the previous row to the row of Model.ActiveTimeline.
        /// </summary>
        private void OnRowItemsChanged(object sender, System.EventArgs e) {
            if (!Renderer.IsBusy()) {
                if (Model.IsEditing) {
                    TimelineModel timeline = (sender as TimelineControl).Source;
                    if (timeline != null && timeline.IsSelected && timeline.Level >= 0) {
                        TimelineModel previous = presenter.SetActiveTimeline(timeline);
                        if (previous != null) {
                            SetMarker(previous, false);
                        }
                        if (Model.ActiveTimeline != null) {
                            SetMarker(Model.ActiveTimeline, true);
                        }
                    }
                }
            }
        }

        #endregion pencil

        #region memo

        /// <summary>
        /// In editing mode, details are shown only for timelines below the top level, that is with
        /// Level above 0.
        /// </summary>
        private void OnRowSelectionChanged(object sender, System.EventArgs e) {
            if (Model.IsEditing) {
                if ((sender as TimelineControl).Source.Level > 0) {
                    (sender as TimelineControl).ShowDetails();
                }
            }
        }

        #endregion memo

        #region enlargement

        /// <summary>
        /// Toggles enlargement with the tooltip text; details are hidden when the call returns true
        /// and refreshed when it returns false.
        /// </summary>
        private async void OnRowTooltipRequested(object sender, TooltipEventArgs e) {
            if (Model.IsEditing) {
                bool done = await presenter.ToggleEnlargementAsync((sender as TimelineControl).Source, e.Text);
                if (done) {
                    (sender as TimelineControl).HideDetails();
                }
                else {
                    (sender as TimelineControl).RefreshDetails();
                }
            }
        }

        #endregion enlargement

        #region memorize

        private void OnRowDetailChanged(object sender, System.EventArgs e) {
            if (Model.IsEditing) {
                (sender as TimelineControl).HideDetails();
            }
        }

        #endregion memorize

        #endregion panel

        #endregion sub control event

        #region util

        /// <summary>
        /// Consumes path from the front, so callers pass a copy. For example, with path ["a","b"]
        /// and key k, "a" is dropped and the child "b" is found, and the recursion then drops "b"
        /// and looks for a child keyed k in page b. The result is false for an empty path or when
        /// any segment is missing.
        /// </summary>
        private bool IsPathVisible(string key, List<string> path, PageModel page) {
            bool result = false;

            if (path.Count > 0) {
                path.RemoveAt(0);
                var nextKey = path.Count > 0 ? path[0] : string.Empty;

                foreach (TimelineModel child in page.Children) {
                    if (!string.IsNullOrEmpty(nextKey)) {
                        if (child.Key == nextKey) {
                            result = IsPathVisible(key, path, child as PageModel);
                            break;
                        }
                    } else {
                        if (child.Key == key) {
                            result = true;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Walks the path the same way but returns the deepest page reached. For example, ["a","b"]
        /// from the root returns page b. A missing segment stops the walk at the current page. A
        /// null result, which comes from a child that is not a PageModel, keeps the page found so
        /// far.
        /// </summary>
        private PageModel ResolvePage(List<string> path, PageModel page) {
            PageModel result = page;

            if (path.Count > 0) {
                path.RemoveAt(0);
                var nextKey = path.Count > 0 ? path[0] : string.Empty;

                if (!string.IsNullOrEmpty(nextKey)) {
                    foreach (TimelineModel child in page.Children) {
                        if (child.Key == nextKey) {
                            PageModel found = ResolvePage(path, child as PageModel);
                            if (found == null) {
                                break;
                            }
                            result = found;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Every row whose caption equals the timeline key is updated, not just the first.
        /// </summary>
        private void SetMarker(TimelineModel timeline, bool visible) {
            foreach (HybridViewBase cell in rows.Items) {
                if ((cell as TimelineControl).Caption == timeline.Key) {
                    (cell as TimelineControl).SetMarkerVisible(visible);
                }
            }
        }

        /// <summary>
        /// The NeedsMoreItems check runs on every call, including the recursive ones, so a
        /// depth-first walk can stop partway through a page's children. Only expanded pages are
        /// descended into, and any timeline that has children is treated as a PageModel.
        /// </summary>
        private void AddRows(TimelineModel timeline) {
            if (!rows.NeedsMoreItems) {
                return;
            }

            TimelineControl row = new TimelineControl(timeline, ContentLoaders.GetRowStyle(Model, timeline, Renderer.Settings.DisplayMode), presenter.Context);
            row.Initialize();
            WireRow(row);

            rows.AddItem(row);

            #region create appliance
            row.ZIndex = 2;
            #endregion create appliance

            if (timeline.Children.Count > 0 && (timeline as PageModel).IsExpanded) {
                foreach (TimelineModel child in timeline.Children) {
                    AddRows(child);
                }
            }
        }

        /// <summary>
        /// Each loop adds one row at a time until there is at least 1.5 rows' worth of slack on its
        /// side or no neighbour timeline remains. The anchor is cleared after the first successful
        /// add because it is read only when the list is empty. Adding a row above raises the buffer
        /// total by the row's height, which ends the first loop.
        /// </summary>
        private void FillRows(TimelineModel first, TimelineModel last) {
            while (true) {
                if (rows.GetBufferTotal() < ContentLoaders.RowHeight * 1.5) {
                    if (TryAddRow(Direction.Up, first)) {
                        first = null;
                    }
                    else {
                        break;
                    }
                }
                else {
                    break;
                }
            }

            while (true) {
                double offset = rows.GetBufferTotal();
                if (rows.Items.Count * ContentLoaders.RowHeight - offset - rows.BufferEntry.Height < ContentLoaders.RowHeight * 1.5) {
                    if (TryAddRow(Direction.Down, last)) {
                        last = null;
                    }
                    else {
                        break;
                    }
                }
                else {
                    break;
                }
            }
        }

        private void RemoveLastRow() {
            RemoveRowAt(rows.Items.Count - 1);
        }

        /// <summary>
        /// The row is unwired before it is removed so it cannot raise events into this view, and it
        /// is disposed only after it leaves the collection.
        /// </summary>
        private void RemoveRowAt(int index) {
            TimelineControl row = (rows.Items[index] as TimelineControl);
            UnwireRow(row);
            rows.RemoveItem(row);
            row.Dispose();
        }

        /// <summary>
        /// Keeps two whole rows beyond the buffer on each side. For example, with RowHeight 40 and
        /// offset 200, topCount is 5 and 3 rows are removed from the top, leaving offset 80. Each
        /// top removal shifts the buffer back by one row so the visible content does not move.
        /// bottom stays valid after the top removals, because the item count and the offset each
        /// drop by one row.
        /// </summary>
        private void TrimRows() {
            double offset = rows.GetBufferTotal();
            double top = offset;

            double bottom = rows.Items.Count * ContentLoaders.RowHeight - offset - rows.BufferEntry.Height;

            int topCount = (int)(top / ContentLoaders.RowHeight);
            int bottomCount = (int)(bottom / ContentLoaders.RowHeight);

            for (int i = 0; i < topCount - 2; i++) {
                TimelineControl row = rows.Items[0] as TimelineControl;

                UnwireRow(row);

                rows.RemoveItemAt(0);

                offset -= ContentLoaders.RowHeight;
                rows.ShiftBuffer(offset);
            }

            for (int i = 0; i < bottomCount - 2; i++) {
                int lastIndex = rows.Items.Count - 1;
                TimelineControl row = rows.Items[lastIndex] as TimelineControl;

                UnwireRow(row);

                rows.RemoveItemAt(lastIndex);
            }

            rows.RecalculateValues();
        }

        /// <summary>
        /// Adds one row next to the first or last row and returns true, or returns false when there
        /// is no such timeline. With no rows, the anchor's path is resolved from the root page and
        /// that page's neighbour is added; a copy of anchor.Path is walked.
        /// </summary>
        private bool TryAddRow(Direction direction, TimelineModel anchor) {
            // A row added at the bottom is appended. A row added at the top is put in slot 0 with
            // ReplaceItemAt, and the buffer is then shifted by that row's height so the rows
            // already visible keep their positions. New rows take the collection's current scroll
            // offset.
            bool result = false;

            if (direction == Direction.Down) {
                TimelineModel lastTimeline = null;
                if (rows.Items.Count > 0) {
                    lastTimeline = (rows.Items[rows.Items.Count - 1] as TimelineControl).Source;
                }
                else {
                    lastTimeline = ResolvePage(new List<string>(anchor.Path), presenter.Model.Timelines[0] as PageModel);
                }

                if (lastTimeline != null) {
                    TimelineModel next = lastTimeline.GetNext(false);
                    if (next != null) {
                        TimelineControl row = new TimelineControl(next, ContentLoaders.GetRowStyle(Model, next, Renderer.Settings.DisplayMode), presenter.Context);
                        row.Initialize();
                        row.SetScrollOffset(rows.Offset);

                        rows.AddItem(row);

                        WireRow(row);

                        result = true;
                    }
                }
            }
            else if (direction == Direction.Up) {
                TimelineModel firstTimeline = null;
                if (rows.Items.Count > 0) {
                    firstTimeline = (rows.Items[0] as TimelineControl).Source;
                }
                else {
                    firstTimeline = ResolvePage(new List<string>(anchor.Path), presenter.Model.Timelines[0] as PageModel);
                }

                if (firstTimeline != null) {
                    TimelineModel previous = firstTimeline.GetPrevious(false);
                    if (previous != null) {
                        TimelineControl row = new TimelineControl(previous, ContentLoaders.GetRowStyle(Model, previous, Renderer.Settings.DisplayMode), presenter.Context);
                        row.Initialize();
                        row.SetScrollOffset(rows.Offset);

                        rows.ReplaceItemAt(0, row);

                        WireRow(row);
                        rows.ShiftBuffer(rows.GetBufferTotal() + row.Height);

                        result = true;
                    }
                }
            }

            return result;
        }

        #endregion util
        #endregion private

        #region longpress

        public void AddShape(IShape shape) {
            
        }

        public void RemoveShape(IShape shape) {

        }

        /// <summary>
        /// Subscribes ten row events and logs each one. Every row that enters the collection is
        /// wired here, and UnwireRow must remove the same ten handlers before the row is dropped.
        /// </summary>
        private void WireRow(TimelineControl row) {
            row.HeaderChanged += this.OnRowHeaderChanged;
            eventLog.Register("OnRowHeaderChanged");

            row.Invalidated += this.OnRowInvalidated;
            eventLog.Register("OnRowInvalidated");

            row.PageChanged += this.OnRowPageChanged;
            eventLog.Register("OnRowPageChanged");

            row.LeftPanelChanged += this.OnRowLeftPanelChanged;
            eventLog.Register("OnRowLeftPanelChanged");

            row.RightPanelChanged += this.OnRowRightPanelChanged;
            eventLog.Register("OnRowRightPanelChanged");
            row.ScrollChanged += this.OnRowScrollChanged;
            eventLog.Register("OnRowScrollChanged");

            row.ItemsChanged += this.OnRowItemsChanged;
            eventLog.Register("OnRowItemsChanged");

            row.SelectionChanged += this.OnRowSelectionChanged;
            eventLog.Register("OnRowSelectionChanged");

            row.TooltipRequested += this.OnRowTooltipRequested;
            eventLog.Register("OnRowTooltipRequested");

            row.DetailChanged += this.OnRowDetailChanged;
            eventLog.Register("OnRowDetailChanged");
        }

        private void UnwireRow(TimelineControl row) {
            row.HeaderChanged -= this.OnRowHeaderChanged;
            eventLog.Unregister("OnRowHeaderChanged");

            row.Invalidated -= this.OnRowInvalidated;
            eventLog.Unregister("OnRowInvalidated");

            row.PageChanged -= this.OnRowPageChanged;
            eventLog.Unregister("OnRowPageChanged");

            row.LeftPanelChanged -= this.OnRowLeftPanelChanged;
            eventLog.Unregister("OnRowLeftPanelChanged");

            row.RightPanelChanged -= this.OnRowRightPanelChanged;
            eventLog.Unregister("OnRowRightPanelChanged");

            row.ScrollChanged -= this.OnRowScrollChanged;
            eventLog.Unregister("OnRowScrollChanged");

            row.ItemsChanged -= this.OnRowItemsChanged;
            eventLog.Unregister("OnRowItemsChanged");

            row.SelectionChanged -= this.OnRowSelectionChanged;
            eventLog.Unregister("OnRowSelectionChanged");

            row.TooltipRequested -= this.OnRowTooltipRequested;
            eventLog.Unregister("OnRowTooltipRequested");

            row.DetailChanged -= this.OnRowDetailChanged;
            eventLog.Unregister("OnRowDetailChanged");
        }

        /// <summary>
        /// Skipped while the renderer is busy. The presenter selects the timeline by the row's
        /// caption, the root's selection is cleared and updated, and the presenter refreshes. Then
        /// this row's caption and header are updated, and all row captions are updated as well if
        /// the selected timeline is still selected.
        /// </summary>
        private void OnRowHeaderChanged(object sender, System.EventArgs e) {
            if (!Renderer.IsBusy()) {
                TimelineControl row = sender as TimelineControl;
                TimelineModel selected = presenter.SelectTimeline(row.Caption);
                Model.Timelines[0].ClearSelection();
                (Model.Timelines[0] as PageModel).UpdateSelection();
                presenter.Refresh();

                row.UpdatePageCaption();

                row.UpdateHeaderState();

                if (selected.IsSelected) {
                    foreach (HybridViewBase cell in rows.Items) {
                        (cell as TimelineControl).UpdatePageCaption();
                    }
                }
            }
        }

        /// <summary>
        /// Searches the panes in order and returns the first cell whose Label equals the key, or
        /// null when none matches.
        /// </summary>
        private HybridViewBase FindCell(string key) {
            HybridViewBase result = null;
            foreach (PaneView pane in panes) {
                foreach (HybridViewBase cell in (pane.SecondaryValue as LinearPanel).Children) {
                    if (cell.Label == key) {
                        result = cell;
                        break;
                    }
                }
                if (result != null) {
                    break;
                }
            }
            return result;
        }

        #endregion longpress

        #region IDisposable

        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed cleanup runs only when disposing is true; the finalizer path only sets the flag.
        /// Events are unwired first so no handler fires during teardown. Cells and rows are then
        /// removed before rows and surface are disposed last.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!this.disposed) {
                if (disposing) {
                    UnwireEvents();
                    surface.RemoveChild(focusFrame);
                    focusFrame.Dispose();

                    foreach (PaneView pane in panes) {
                        // Cells are removed from slot 0 until each panel is empty, and each card
                        // or chart is disposed after it is removed.
                        while ((pane.SecondaryValue as LinearPanel).Children.Count > 0) {
                            var cell = (pane.SecondaryValue as LinearPanel).Children[0];
                            (pane.SecondaryValue as LinearPanel).RemoveChild(cell);
                            if (cell is CardView) {
                                (cell as CardView).Dispose();
                            }
                            else if (cell is ScaledChartView) {
                                (cell as ScaledChartView).Dispose();
                            }
                        }

                        surface.RemoveChild(pane.PrimaryValue as ScrollPanel);
                        pane.ItemValue = null;
                    }

                    surface.RemoveChild(rows.BufferEntry);
                    rows.ResetBuffer();
                    // Rows are removed from the end through RemoveRowAt, so each one is unwired
                    // and disposed before the event log is dumped.
                    while (rows.Items.Count > 0) {
                        RemoveLastRow();
                    }

                    ConsoleLogger.Release(eventLog.Dump());

                    rows.Dispose();
                    surface.Dispose();
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// The finalizer passes false, so it never touches the other objects this view holds.
        /// </summary>
        ~ScheduleView() {
            Dispose(false);
        }

        #endregion IDisposable

    }
}
