/*
 * Routes user actions from menu items, sliders and toggles to a runtime session and a resolved
 * execution-context view, and keeps the shared workspace, preferences and group list in
 * AppSettings in step with them. The session constructor wires everything: it builds two sync
 * controllers, rebuilds the workspace, loads hosts, then resolves the view and attaches itself to
 * it. ExecuteCommandAsync branches first on the item's Command and then on its Kind or parent
 * Kind. Slow session calls are wrapped between view.Initialize and view.Dispose. The group helpers
 * rewrite GroupState and finish through RefreshGroups. Dispose releases the view and both
 * controllers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalraVel
{
    /// <summary>
    /// Holds one session, one view and two sync controllers, but most state it changes lives in the
    /// static AppSettings, so every instance sees and alters the same workspace, preferences and
    /// groups.
    /// </summary>
    public class ActionDispatcher : IDisposable
    {
        /// <summary>
        /// Created in the session constructor; Dispose detaches it and passes the result to
        /// ErrorLog.
        /// </summary>
        private EventBinder eventBinder;
        private IRuntimeSession session;
        private IExecutionContext view;
        private SyncControllerBase primary;
        private SyncControllerBase secondary;
        /// <summary>
        /// Set at the end of Dispose(bool) so that cleanup runs at most once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Reads AppSettings.Workspace on every access, so replacing the global workspace is seen
        /// at once by all methods here.
        /// </summary>
        private WorkspaceState CurrentWorkspace
        {
            get { return AppSettings.Workspace; }
        }
        public object Snapshot
        {
            get { return session.Value; }
        }
        public WorkspaceState ActiveWorkspace
        {
            get { return CurrentWorkspace; }
        }
        public IExecutionContext View
        {
            get { return view; }
        }
        public SyncControllerBase Primary
        {
            get { return primary; }
        }
        public SyncControllerBase Secondary
        {
            get { return secondary; }
        }
        /// <summary>
        /// Leaves every field null, so members that use session, view or the controllers cannot
        /// work on an instance built this way.
        /// </summary>
        public ActionDispatcher()
        {
        }
        /// <summary>
        /// Order matters: session is stored before the controllers, which receive it. The workspace
        /// is rebuilt before hosts are loaded into it. The view is resolved only after that, then
        /// attached before handlers are registered.
        /// </summary>
        public ActionDispatcher(IRuntimeSession runtimeSession)
        {
            eventBinder = new EventBinder();

            session = runtimeSession;
            primary = new SyncControllerBase(CurrentWorkspace.PrimaryItems, session, true);
            secondary = new SyncControllerBase(CurrentWorkspace.SecondaryItems, session, true);

            CurrentWorkspace.Rebuild();
            CurrentWorkspace.LoadHosts(session.ListSessions());

            view = session.Resolver.Resolve<IExecutionContext>();
            view.Attach(this);
            RegisterHandlers();
        }
        /// <summary>
        /// Resets the view only when it reports it is not ready; a ready view is left alone.
        /// </summary>
        public void RefreshIfIdle()
        {
            if (!view.IsReady())
            {
                view.Reset();
            }
        }
        /// <summary>
        /// Does nothing offline; otherwise the workspace is marked inactive before the submission
        /// is awaited.
        /// </summary>
        public async Task ResumeAsync()
        {
            if (!AppSettings.IsOffline)
            {
                AppSettings.Workspace.IsActive = false;
                await session.SubmitAsync();
            }
        }
        /// <summary>
        /// Applies the saved order: the record at position i gives its matching row Order = i and
        /// its visibility. For example, ItemOrder [B, A] gives B Order 0 and A Order 1, so the sort
        /// puts B first. Rows with no record keep their old Order, and rows with equal Order have
        /// no fixed relative order after the sort.
        /// </summary>
        public void SyncRowOrder()
        {
            for (int i = 0; i < AppSettings.Preferences.ItemOrder.Count; i++)
            {
                ItemRecord record = AppSettings.Preferences.ItemOrder[i];
                // Takes the first child whose Kind matches the record's key; a record with no
                // match is skipped.
                ListItem3 row = CurrentWorkspace.MainMenu.Children.Find(candidate =>
                {
                    return candidate.Kind == AppSettings.ToItemKind(record.Key);
                });
                if (row != null)
                {
                    row.IsVisible = record.IsVisible;
                    row.Order = i;
                }
            }
            CurrentWorkspace.MainMenu.Children.Sort(CompareOrder);
        }
        /// <summary>
        /// Within the Action case the Kind checks run top to bottom and the first match wins. A
        /// Command or Kind that matches no branch is silently ignored.
        /// </summary>
        public async Task ExecuteCommandAsync(ListItem3 item)
        {
            if (item.Command == CommandKind.Action)
            {
                if (item.Kind == ItemKind.Connect)
                {
                    // Toggles the connection. Connecting sets IsConnected only after OpenAsync2
                    // completes, so an exception there leaves the flag false. The view is closed
                    // after either branch.
                    if (AppSettings.Preferences.IsConnected)
                    {
                        AppSettings.Preferences.IsConnected = false;
                    }
                    else
                    {
                        view.Initialize();
                        await session.OpenAsync2();
                        view.Dispose();
                        AppSettings.Preferences.IsConnected = true;
                    }
                    view.Close();
                }
                else if (item.Kind == ItemKind.Disconnect)
                {
                    // Disconnect runs unconditionally, regardless of the IsConnected preference.
                    view.Initialize();
                    await session.CloseAsync();
                    view.Dispose();
                    view.Close();
                }
                else if (item.Kind == ItemKind.Home)
                {
                    // Waits with zero, then reapplies the saved row order before showing the main
                    // menu.
                    view.Initialize();
                    await session.WaitAsync(0);
                    view.Dispose();
                    SyncRowOrder();
                    view.SetNodes(CurrentWorkspace.MainMenu.Children, true);
                }
                else if (item.Kind == ItemKind.Reset)
                {
                    session.Reset4();
                }
                else if (item.Kind == ItemKind.Pause)
                {
                    session.Pause2();
                }
                else if (item.Kind == ItemKind.Reload || item.Kind == ItemKind.ReloadAll)
                {
                    // Reload and ReloadAll share one path.
                    session.Reload2();
                    view.Open();
                }
                else if (new List<ItemKind>() { ItemKind.Period1, ItemKind.Period2, ItemKind.Period3, ItemKind.Period4, ItemKind.Period5, ItemKind.Period6, ItemKind.Period7, ItemKind.Period8, ItemKind.Period9, ItemKind.Period10, ItemKind.Period11, ItemKind.Period12, ItemKind.Period13, ItemKind.Period14, ItemKind.Period15, ItemKind.Period16, ItemKind.Period17, ItemKind.Period18, ItemKind.Period19 }.Contains(item.Kind))
                {
                    // Any of the nineteen period kinds maps to its own wait time through
                    // GetWaitTime; afterwards the results menu is shown.
                    view.Initialize();
                    await session.WaitAsync(AppSettings.GetWaitTime(item.Kind));
                    view.Dispose();
                    view.SetNodes(CurrentWorkspace.ResultsMenu.Children, true);
                }
                else if (item.Kind == ItemKind.Back && item.Parent.Kind == ItemKind.Navigation)
                {
                    // Shows the grandparent's children, one level above the navigation group that
                    // holds Back.
                    view.SetNodes(item.Parent.Parent.Children, true);
                }
                else if (item.Kind == ItemKind.Refresh && item.Parent.Kind == ItemKind.Navigation)
                {
                    // Rereads session data and reapplies the saved order before showing the main
                    // menu, as Home does.
                    await session.ReadAsync();
                    SyncRowOrder();
                    view.SetNodes(CurrentWorkspace.MainMenu.Children, true);
                }
                else if (item.Parent != null && item.Parent.Kind == ItemKind.PresetGroup)
                {
                    // The item's Kind selects the preset to apply.
                    session.Apply(AppSettings.GetPreset(item.Kind));
                    view.Pause();
                }
                else if (item.Parent != null && item.Parent.Kind == ItemKind.FilterGroup)
                {
                    // Choosing the active filter again clears it to None; any other choice
                    // replaces it. The view is unloaded before the session loads and reloaded
                    // after.
                    if (AppSettings.Preferences.ActiveFilter == item.Kind)
                    {
                        AppSettings.Preferences.ActiveFilter = ItemKind.None;
                    }
                    else
                    {
                        AppSettings.Preferences.ActiveFilter = item.Kind;
                    }
                    view.Unload();
                    session.Load();
                    view.Load();
                }
                else if (item.Parent != null && item.Parent.Kind == ItemKind.ModeGroup)
                {
                    // Reselecting the current mode is a no-op; only a change runs the start,
                    // unlock and stop sequence.
                    if (AppSettings.Preferences.Mode != item.Kind)
                    {
                        AppSettings.Preferences.Mode = item.Kind;
                        view.Start();
                        session.Unlock();
                        view.Stop();
                    }
                }
                else if (item.Kind == ItemKind.ToggleOption)
                {
                    // Flips the mute option on each press, then resumes session and view.
                    AppSettings.Options.IsMuted = !AppSettings.Options.IsMuted;
                    session.Resume();
                    view.Resume();
                }
            }
            else if (item.Command == CommandKind.Dispatch)
            {
                // Passes the item's payload to the session unchanged.
                session.Dispatch(item.Payload);
            }
            else if (item.Command == CommandKind.Group)
            {
                GroupCounter group = item.Group;
                // Group buttons have three roles: the add button adds a group, the active group is
                // removed after confirmation, and any other group becomes current.
                if (group.IsAddButton)
                {
                    await AddGroupAsync();
                }
                else if (group.IsActive)
                {
                    if (AppSettings.GroupState.ConfirmRemove(group.Key))
                    {
                        await RemoveGroupAsync(group.Key);
                    }
                }
                else
                {
                    view.Initialize();
                    await SwitchGroupAsync(group.Key);
                    view.Dispose();
                }
            }
            else if (item.Command == CommandKind.Session)
            {
                // Loads the host only when AppSettings reports it available; otherwise the press
                // does nothing.
                if (AppSettings.FindHost(item.HostKey).IsAvailable)
                {
                    await session.LoadItemAsync(item.HostKey);
                }
            }
            else if (item.Command == CommandKind.Node)
            {
                await HandleNodeAsync(item);
            }
        }
        /// <summary>
        /// isFinal separates drag updates from the final value. Rate and Level forward it, Level
        /// also locks the view on the final value, and LevelValue uses the overload without it.
        /// Node items preview while dragging and commit only on the final value.
        /// </summary>
        public void ApplyValueChange(ListItem3 item, double value, bool isFinal)
        {
            if (item.Command == CommandKind.Action)
            {
                if (item.Kind == ItemKind.Adjustment)
                {
                    session.Adjust(value);
                    return;
                }
                else if (item.Kind == ItemKind.Rate)
                {
                    session.SetRate(value, isFinal);
                    return;
                }
                else if (item.Kind == ItemKind.Level)
                {
                    session.SetLevel(value, isFinal);
                    view.SetLocked(isFinal);
                    return;
                }
                else if (item.Kind == ItemKind.LevelValue)
                {
                    session.SetLevel(value);
                    return;
                }
            }
            else if (item.Command == CommandKind.Node)
            {
                if (!string.IsNullOrEmpty(item.HostKey))
                {
                    LayoutHost host = session.Find(item.HostKey);
                    if (!isFinal)
                    {
                        host.Preview(item.Widget as NumericItem);
                        return;
                    }
                    (item.Widget as NumericItem).IsPending = false;
                    host.Commit(item.Widget as NumericItem);
                }
            }
        }
        /// <summary>
        /// Commits the node's numeric widget directly, with no preview step and no change to
        /// IsPending.
        /// </summary>
        public void ApplyAttachment(ListItem3 item)
        {
            if (item.Command == CommandKind.Node && !string.IsNullOrEmpty(item.HostKey))
            {
                LayoutHost host = session.Find(item.HostKey);
                host.Commit(item.Widget as NumericItem);
            }
        }
        /// <summary>
        /// For Action items, CommandOn and CommandOff pass device and enabled to the session and
        /// toggle the view. For Node items, enabled chooses between adding and removing the event
        /// on the combo widget.
        /// </summary>
        public void ApplyAttribute(ListItem3 item, DeviceHandle device, EventInfo eventInfo, bool enabled)
        {
            if (item.Command == CommandKind.Action)
            {
                if (item.Kind == ItemKind.CommandOn)
                {
                    session.SetCommand(device, enabled);
                    view.Enable();
                    return;
                }
                else if (item.Kind == ItemKind.CommandOff)
                {
                    session.ClearCommand(device, enabled);
                    view.Disable();
                    return;
                }
            }
            else if (item.Command == CommandKind.Node)
            {
                if (!string.IsNullOrEmpty(item.HostKey))
                {
                    LayoutHost host = session.Find(item.HostKey);
                    if (enabled)
                    {
                        host.AddEvent(item.Widget as ComboItem, eventInfo);
                    }
                    else
                    {
                        host.RemoveEvent(item.Widget as ComboItem, eventInfo);
                    }
                }
            }
        }
        /// <summary>
        /// Offsets are cumulative: an offset of (10, 5) nudged by (2, -1) becomes (12, 4). The
        /// layout is then flagged for refresh without a rebuild.
        /// </summary>
        public void NudgePosition(double dx, double dy)
        {
            CurrentWorkspace.Layout.Bounds.Offset.X += dx;
            CurrentWorkspace.Layout.Bounds.Offset.Y += dy;
            UpdateLayout(true, false);
        }
        public void SetVisibility(bool visible)
        {
            view.SetActive(visible);
        }
        /// <summary>
        /// The non-short-circuit &amp; evaluates both operands, but both are plain booleans, so
        /// children are shown only when a match exists and show is true.
        /// </summary>
        public void SelectItem(HostContext host, bool show)
        {
            ListItem3 match = CurrentWorkspace.FindItem(host);
            if (match != null & show)
            {
                view.SetNodes(match.Children, true);
            }
        }

        /// <summary>
        /// The view selection changes before the workspace filter. If the filter yields no
        /// children, null or empty, the default menu is shown instead.
        /// </summary>
        public void ApplyFilter(string key)
        {
            view.SelectItem(key);
            CurrentWorkspace.ApplyFilter(key);
            if (CurrentWorkspace.FilterMenu.Children != null && CurrentWorkspace.FilterMenu.Children.Count > 0)
            {
                view.SetNodes(CurrentWorkspace.FilterMenu.Children, true);
            }
            else
            {
                view.SetNodes(CurrentWorkspace.DefaultMenu.Children, true);
            }
        }
        /// <summary>
        /// Runs only when the view cannot keep its selection. It shows the filter menu, marks the
        /// key with its host's availability and empties the children of the matching filter entry.
        /// </summary>
        public void ClearSelection(string key)
        {
            if (!view.CanExecute(ItemKind.KeepSelection))
            {
                HostContext host = AppSettings.FindHost(key);
                view.SetNodes(CurrentWorkspace.FilterMenu.Children, true);
                view.SetItemState(key, host.IsAvailable);
                ListItem3 match = CurrentWorkspace.FilterMenu.Children.Find(t =>
                {
                    return t.HostKey == key;
                });
                if (match != null)
                {
                    match.Children.Clear();
                }
            }
        }
        /// <summary>
        /// An unnamed view has nothing to detach. Otherwise the named host's processor receives the
        /// view's nodes before the view publishes null.
        /// </summary>
        public void DetachTarget()
        {
            if (!string.IsNullOrEmpty(view.Name))
            {
                session.Find(view.Name).Processor.ApplyResults(view.Nodes);
                view.Publish(null);
            }
        }
        /// <summary>
        /// A named view redraws only its own host. An unnamed view redraws every session host, and
        /// only when ShowAll is allowed. Both use the root host's bounds as the reference.
        /// </summary>
        public void RedrawAll()
        {
            if (!string.IsNullOrEmpty(view.Name))
            {
                HostContext host = AppSettings.FindHost(view.Name);
                view.Apply(host.Layout.Bounds, AppSettings.RootHost.Layout.Bounds, host.State, host.IsExpanded, host.Key);
            }
            else
            {
                if (view.CanExecute(ItemKind.ShowAll))
                {
                    foreach (HostContext host in session.ListSessions())
                    {
                        view.Apply(host.Layout.Bounds, AppSettings.RootHost.Layout.Bounds, host.State, host.IsExpanded, host.Key);
                    }
                }
            }
        }
        /// <summary>
        /// Updates availability state for every session host, but only when the view allows
        /// ShowAll.
        /// </summary>
        public void RefreshVisible()
        {
            if (view.CanExecute(ItemKind.ShowAll))
            {
                foreach (HostContext host in session.ListSessions())
                {
                    view.SetItemState(host.Key, host.IsAvailable);
                }
            }
        }
        /// <summary>
        /// Replaces the layout points with a copy of the source's points, then flags both refresh
        /// and rebuild.
        /// </summary>
        public void RebuildFromSource(ScreenRect source, SurfaceMode mode)
        {
            CurrentWorkspace.Layout.Clear();
            CurrentWorkspace.Layout.AddRange(source.Points.Copy());
            UpdateLayout(true, true);
        }
        /// <summary>
        /// Each read asks the session for a new query.
        /// </summary>
        public ReadingSummary Catalog
        {
            get
            {
                return session.CreateQuery();
            }
        }
        /// <summary>
        /// Guards against a missing group state or group list; an unknown key leaves the view
        /// unchanged.
        /// </summary>
        public void SelectByKey(string key)
        {
            if (AppSettings.GroupState != null && AppSettings.GroupState.Groups != null)
            {
                GroupCounter group = AppSettings.GroupState.Groups.Find(t =>
                {
                    return t.Key == key;
                });
                if (group != null)
                {
                    view.SetCount(key, group.Count);
                }
            }
        }
        /// <summary>
        /// Returns true and shows the match's children only when the results menu finds a match.
        /// </summary>
        public bool TryFocusItem(ListItem3 target)
        {
            bool found = false;
            ListItem3 match = CurrentWorkspace.ResultsMenu.FindMatch(target);
            if (match != null)
            {
                found = true;
                view.SetNodes(match.Children, true);
            }
            return found;
        }
        /// <summary>
        /// True when the view is on this key with no label set.
        /// </summary>
        public bool IsPrimaryKey(string key)
        {
            return view.Name == key && string.IsNullOrEmpty(view.Label);
        }
        /// <summary>
        /// True when the view is on this key and its label is non-empty and equal to label; an
        /// empty label never matches.
        /// </summary>
        public bool IsPendingWith(string key, string label)
        {
            string currentLabel = view.Label;
            return view.Name == key && !string.IsNullOrEmpty(currentLabel) && currentLabel == label;
        }

        /// <summary>
        /// A key with no host is ignored.
        /// </summary>
        public void ResetMarker(ListItem3 item)
        {
            LayoutHost host = session.Find(item.HostKey);
            if (host != null)
            {
                host.Processor.ApplySpeed(false);
            }
        }
        public void SetSource(ScreenRect rect)
        {
            view.Bind(rect);
        }
        private void RegisterHandlers()
        {
        }
        private void UnregisterHandlers()
        {
        }
        /// <summary>
        /// Items without a host key are ignored; others go to their host's processor.
        /// </summary>
        private async Task HandleNodeAsync(ListItem3 item)
        {
            if (!string.IsNullOrEmpty(item.HostKey))
            {
                await session.Find(item.HostKey).Processor.HandleCommandAsync(item);
            }
        }
        /// <summary>
        /// Ascending by Order, used by SyncRowOrder.
        /// </summary>
        private int CompareOrder(ListItem3 left, ListItem3 right)
        {
            return left.Order.CompareTo(right.Order);
        }
        private void UpdateLayout(bool refresh, bool rebuild)
        {
            view.SetFlags(refresh, rebuild);
        }
        /// <summary>
        /// Adding a group follows the same steps as InsertGroupAsync.
        /// </summary>
        private async Task AddGroupAsync()
        {
            await InsertGroupAsync();
        }
        /// <summary>
        /// The old current group is hidden and deselected first. Only the group whose Index equals
        /// the target's stays active, hosts are reloaded, and Current.Key is read again after the
        /// flags change for the show call.
        /// </summary>
        private async Task SwitchGroupAsync(string key)
        {
            await session.SetStateAsync(AppSettings.GroupState.Current.Key, Visibility.Hidden);
            session.SetItem(AppSettings.GroupState.Current.Key, false);
            int index = FindGroup(key).Index;
            foreach (GroupCounter group in AppSettings.GroupState.Groups)
            {
                group.IsActive = group.Index == index;
            }
            CurrentWorkspace.LoadHosts(session.ListSessions());
            await session.SetStateAsync(AppSettings.GroupState.Current.Key, Visibility.Visible);
            RefreshGroups(false);
        }
        /// <summary>
        /// The new active group is inserted just before the last entry, which stays last. With
        /// [G1(1), Last(2)], the new group gets Index 2 at position 1. Last is then renumbered to
        /// Count, 3, so indexes stay 1-based positions.
        /// </summary>
        private async Task InsertGroupAsync()
        {
            await session.SetStateAsync(AppSettings.GroupState.Current.Key, Visibility.Hidden);
            session.SetItem(AppSettings.GroupState.Current.Key, false);
            foreach (GroupCounter group in AppSettings.GroupState.Groups)
            {
                group.IsActive = false;
            }
            AppSettings.GroupState.Groups.Insert(AppSettings.GroupState.Groups.Count - 1, new GroupCounter()
            {
                IsActive = true,
                IsAddButton = false,
                Count = 0,
                Index = AppSettings.GroupState.Groups.Count
            });
            AppSettings.GroupState.Groups[AppSettings.GroupState.Groups.Count - 1].Index = AppSettings.GroupState.Groups.Count;
            CurrentWorkspace.LoadHosts(session.ListSessions());
            await session.SetStateAsync(AppSettings.GroupState.Current.Key, Visibility.Visible);
            RefreshGroups(false);
        }
        /// <summary>
        /// Index is 1-based, so Groups[index - 1] is the group itself. lastGroup is computed before
        /// removal and means only one group besides the final entry remains. For the next index:
        /// removing the current group picks the one sliding into its place, or the previous one if
        /// it was just before the final entry. Otherwise the current group keeps its position,
        /// shifting down when an earlier group goes.
        /// </summary>
        private async Task RemoveGroupAsync(string key)
        {
            int index = FindGroup(key).Index;
            session.Remove(AppSettings.GroupState.Groups[index - 1].Key);
            bool lastGroup = AppSettings.GroupState.Groups.Count == 2;
            // Example with groups 1, 2, 3 plus the final entry, Count 4, current 3: removing 3
            // gives 2, since 3 equals Count - 1. Removing 2 gives 2, the old group 3 after the
            // shift.
            int nextIndex = lastGroup ? 1 : index == AppSettings.GroupState.Current.Index ? index == AppSettings.GroupState.Groups.Count - 1 ? index - 1 : index : index > AppSettings.GroupState.Current.Index ? AppSettings.GroupState.Current.Index : AppSettings.GroupState.Current.Index - 1;
            AppSettings.GroupState.Groups.RemoveAt(index - 1);
            // Removing the only group leaves just the final entry, so a fresh active group is put
            // back at the front with Index 1.
            if (lastGroup)
            {
                AppSettings.GroupState.Groups.Insert(0, new GroupCounter()
                {
                    IsActive = true,
                    IsAddButton = false,
                    Index = 1,
                    Count = 0
                });
            }
            // Renumbers from 1 in list order and activates only the entry at nextIndex, closing
            // the gap left by the removal.
            int position = 1;
            foreach (GroupCounter group in AppSettings.GroupState.Groups)
            {
                group.Index = position;
                position++;
                group.IsActive = group.Index == nextIndex;
            }
            CurrentWorkspace.LoadHosts(session.ListSessions());
            await session.SetStateAsync(AppSettings.GroupState.Current.Key, Visibility.Visible);
            RefreshGroups(false);
        }
        private void UpdateView()
        {
            view.Update();
        }
        /// <summary>
        /// The session is ungrouped before anything changes and regrouped only after the current
        /// group is marked selected. Session clear and begin then run last.
        /// </summary>
        private void RefreshGroups(bool rebuildMenu)
        {
            session.Ungroup();
            if (rebuildMenu)
            {
                RebuildGroupMenu();
            }
            ClearView();
            session.SetItem(AppSettings.GroupState.Current.Key, true);
            session.Group();
            session.Clear();
            session.Begin();
        }
        /// <summary>
        /// Rebuilds the workspace first so that the groups menu shown reflects the current group
        /// list.
        /// </summary>
        private void RebuildGroupMenu()
        {
            CurrentWorkspace.Rebuild();
            view.SetNodes(CurrentWorkspace.GroupsMenu.Children, true);
        }
        private void ClearView()
        {
            view.Clear();
        }
        /// <summary>
        /// Returns the first group with this key, or null when none matches.
        /// </summary>
        private GroupCounter FindGroup(string key)
        {
            return AppSettings.GroupState.Groups.Find(group =>
            {
                return group.Key == key;
            });
        }


        #region IDisposable implementation
        /// <summary>
        /// Cleanup any resources being used.
        /// </summary>
        public void Dispose()
        {
            // Managed cleanup runs here, and the finalizer is suppressed because it would have
            // nothing left to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <param name="disposing">If set to <c>true</c> disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return at once, so the view and controllers are disposed at most
            // once.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Managed cleanup runs only when called from Dispose(); the finalizer path skips
                // it and only sets the flag.
                UnregisterHandlers();
                // Dispose managed resources.
                ErrorLog.Log(eventBinder.Detach());
                if (view != null)
                {
                    view.Dispose();
                }
                if (primary != null)
                {
                    primary.Dispose();
                }
                if (secondary != null)
                {
                    secondary.Dispose();
                }
            }
            // There are no unmanaged resources to release, but
            // if we add them, they need to be released here.
            disposed = true;
        }

        /// <summary>
        /// Runs only if Dispose was never called, and releases nothing managed.
        /// </summary>
        ~ActionDispatcher()
        {
            Dispose(false);
        }
        #endregion
    }
}
