/*
 * Drives a two-frame menu display. The primary frame holds a root card and a scrolling panel of
 * views built from one level of MenuNode children. The secondary frame holds a trail of cards for
 * that level's ancestors. Attach creates the frames and builds the first level. BuildItems
 * rebuilds the panel, maps each view Id to its node, then rebuilds the trail and runs
 * UpdateLayout, which applies per-menu state from ContentLoaders and resizes. The level on show is
 * never stored; it is worked out from the registered items. Tap handlers move through levels, drag
 * and value events go to the host, and SyncFromItems pushes node data back into the views.
 */
using System;
using System.Collections.Generic;
using DirtyQueue = DalraVel.ChangeQueue<DalraVel.IDirtyState>;

namespace DalraVel
{
	public class ChartOrderManager : PresenterBase, IDisposable
	{
		/// <summary>
		/// Each event subscription records a tag here, and the matching unsubscribe removes it;
		/// Dispose hands the log's dump to ConsoleLogger.Release.
		/// </summary>
		EventLog eventLog;
		/// <summary>
		/// Set only in Attach. Session, both panes and all frame building read through it, so
		/// nothing here works before Attach.
		/// </summary>
		ChartHost host;

		public object Owner { get; set; }

		public object PrimaryView {
			get { return primaryFrame; }
		}

		public object SecondaryView {
			get { return secondaryFrame; }
		}

		/// <summary>
		/// The pane's SecondaryValue is the linear panel that holds the item views; its
		/// PrimaryValue is the scroll panel around it (see PrimaryScroll).
		/// </summary>
		public object PrimaryItemsHost {
			get { return PrimaryPane.SecondaryValue; }
		}

		public object SecondaryItemsHost {
			get { return SecondaryPane.SecondaryValue; }
		}

		public object RootItemView {
			get { return rootCard; }
		}

		/// <summary>
		/// Both panes come from the host's presenters, so each read returns whatever item the
		/// presenter holds now; the cast gives null if that is not a PaneView.
		/// </summary>
		public PaneView PrimaryPane {
			get { return host.PrimaryPresenter.Item as PaneView; }
		}

		public PaneView SecondaryPane {
			get { return host.SecondaryPresenter.Item as PaneView; }
		}

		SessionContext Session {
			get { return host.Session; }
		}

		ContainerFrame OwnerFrame {
			get { return Owner as ContainerFrame; }
		} 

		LinearPanel PrimaryPanel {
			get {
				return PrimaryItemsHost as LinearPanel;
			}
		}

		ScrollPanel PrimaryScroll {
			get { 
				return PrimaryPane.PrimaryValue as ScrollPanel;
			}
		}

		InputEvent LayoutOrientation {
			get {
				return Session.Layout.Bounds.Orientation;
			}
		}

		LinearPanel SecondaryPanel {
			get {
				return SecondaryItemsHost as LinearPanel;
			}
		}

		ScrollPanel SecondaryScroll {
			get { 
				return SecondaryPane.PrimaryValue as ScrollPanel;
			}
		}

		#region DATA

		/// <summary>
		/// Created once in CreateFrames. primaryFrame holds the root card and the item scroll
		/// panel; secondaryFrame holds the trail scroll panel.
		/// </summary>
		ContainerFrame primaryFrame, secondaryFrame;
		CardView rootCard;

		/// <summary>
		/// Despite the name, both maps are keyed by view Id, not by MenuNode.Key. That way a
		/// tapped view resolves straight to its item.
		/// </summary>
		Dictionary<string, MenuNode> itemsByKey;
		/// <summary>
		/// Maps trail card Ids to the ancestor node each card stands for; BuildTrail fills it and
		/// OnTrailItemTapped reads it.
		/// </summary>
		Dictionary<string, MenuNode> trailByKey;

		/// <summary>
		/// The level on show is the Parent of whichever entry the map enumerates first. It is null
		/// when no items are registered, and it changes with every rebuild. Example: showing the
		/// children of node F gives F.
		/// </summary>
		MenuNode CurrentItem {
			get {
				MenuNode resu = null;
				if (itemsByKey != null) {
					foreach (MenuNode item in itemsByKey.Values) {
						resu = item.Parent;
						break;
					}
				}
				return resu;
			}
		}

		public string SelectedKey {
			get { 
				if (CurrentItem == null) {
					return null;
				}
				return CurrentItem.Key;
			}
		}

		public string SelectedTypeName {
			get { 
				if (CurrentItem == null || CurrentItem.Data == null) {
					return null;
				}
				return CurrentItem.Data.TypeName;
			}
		}

		/// <summary>
		/// Most per-menu Apply methods gate on this. It is true only when the current node is an
		/// Action node of the given kind, so Folder or Widget levels never match.
		/// </summary>
		public bool IsOfKind(OrderKind kind)
		{
			bool resu = false;
			if (CurrentItem != null) {
				if (CurrentItem.Mode == ItemMode.Action && CurrentItem.Kind == kind) {
					resu = true;
				}
			}
			return resu;
		}

		public Dictionary<string, MenuNode> ItemsByKey {
			get {
				return itemsByKey; 
			}
		}

		/// <summary>
		/// True when the current level is a Widget node whose Data has Switch quality;
		/// ApplyModeFlags acts only then.
		/// </summary>
		bool IsSwitchGroup {
			get {
				return CurrentItem != null
				&& CurrentItem.Mode == ItemMode.Widget
				&& CurrentItem.Data.Quality == RenderQuality.Switch;
			}
		}

		/// <summary>
		/// Scans the item panel in order and returns the Tooltip bounds of the first SingleSlider
		/// that has one, or null. AdjustOffset measures overlap against it.
		/// </summary>
		public Bounds FirstSourceItem {
			get {
				Bounds resu = null;
				SingleSlider slider;
				foreach (HybridViewBase view in PrimaryPanel.Children) {
					slider = view as SingleSlider;
					if (slider != null) {
						resu = slider.Tooltip;
						if (resu != null) {
							break;
						}
					}
				}
				return resu;
			}
		}
		#endregion

		#region INITIALIZATION METHODS

		/// <summary>
		/// Order matters: the maps and host must be set before CreateFrames, which reads Session
		/// and takes the root title from the still-empty map. Guest sessions build from GuestRoot.
		/// Otherwise LoadUser runs first, so UserRoot is filled before its children are read.
		/// notify is false, so the first build selects nothing in the session.
		/// </summary>
		public void Attach(ChartHost chartHost)
		{
			itemsByKey = new Dictionary<string, MenuNode>();
			trailByKey = new Dictionary<string, MenuNode>();
			eventLog = new EventLog();
			host = chartHost;
			CreateFrames();
			if (ContentLoaders.IsGuest) {
				BuildItems(Session.GuestRoot.Children, false);
			} else {
				host.LoadUser();
				BuildItems(Session.UserRoot.Children, false);
			}
		}

		/// <summary>
		/// Rebuilds the level that holds the session's selected node. Returns false and changes
		/// nothing when there is no selection or FindParent finds no parent.
		/// </summary>
		public bool TryReloadSelected()
		{
			bool resu = false;
			MenuNode parent = null;
			if (Session.SelectedItem != null) {
				parent = Session.FindParent(Session.SelectedItem, null);
			}
			if (parent != null) {
				BuildItems(parent.Children, false);
				resu = true;
			}
			return resu;
		}
		#endregion

		#region NODE RELATED METHODS

		/// <summary>
		/// Always takes child 0 until the panel is empty. Each view is unsubscribed and
		/// unregistered before it is removed and disposed, so the map and the panel stay in step.
		/// </summary>
		void ClearPrimaryItems()
		{
			while (PrimaryPanel.Children.Count > 0) {
				HybridViewBase view = PrimaryPanel.Children[0];
				UnsubscribeItem(view);
				UnregisterItem(view.Id);
				PrimaryPanel.RemoveChildAt(0);
				view.Dispose();
			}
		}

		/// <summary>
		/// Same teardown as ClearPrimaryItems, against the trail panel and trailByKey.
		/// </summary>
		void ClearTrail()
		{
			while (SecondaryPanel.Children.Count > 0) {
				HybridViewBase view = SecondaryPanel.Children[0];
				UnsubscribeTrailItem(view);
				UnregisterTrailItem(view.Id);
				SecondaryPanel.RemoveChildAt(0);
				view.Dispose();
			}
		}

		/// <summary>
		/// Replaces the panel with one view per node. Action range kinds get a new StopOrderSpec
		/// and RangeSlider, and series kinds a LimitOrderSpec and ChartSeriesGroup. Other Actions,
		/// Folders and Headers get a button, Entries a link card, and Widgets a view chosen by
		/// SourceType. A node that matches no branch gets no view and is not registered. The trail
		/// and layout are then rebuilt; with notify set, the new current node is selected and sent
		/// to the context. A null or empty list leaves an empty panel and a null current node.
		/// </summary>
		public void BuildItems(List<MenuNode> items, bool notify)
		{
			ClearPrimaryItems();
			if (items != null && items.Count > 0) {
				foreach (MenuNode item in items) {
					HybridViewBase view = null;
					if (item.Mode == ItemMode.Action) {
						if (item.Kind == OrderKind.SizeRange || item.Kind == OrderKind.LevelRange
							|| item.Kind == OrderKind.OffsetRange || item.Kind == OrderKind.RateRange) {
							// Each build replaces item.Data with a fresh spec, so earlier edits
							// are lost. The defaults per kind are: SizeRange uses Scale with
							// SizeMinimum..SizeMaximum at 64; LevelRange uses Level with 0..2 at
							// ContentLoaders.DefaultLevel; OffsetRange uses 0..1 at 0; RateRange uses
							// Step with 0..1 at 1. UpdateLayout then overwrites Value through
							// ApplyVariantRule.
							StopOrderSpec rangeSpec = new StopOrderSpec() {
								State = NodeState.Visible,
								Lifetime = TimeInForce.Session,
								Activation = Trigger.None,
								Mode = item.Kind == OrderKind.SizeRange ? FlipMode.Scale
									: item.Kind == OrderKind.LevelRange ? FlipMode.Level
									: item.Kind == OrderKind.OffsetRange ? FlipMode.Offset
									: FlipMode.Step,
								Minimum = item.Kind == OrderKind.SizeRange ? ContentLoaders.SizeMinimum : 0d,
								Maximum = item.Kind == OrderKind.SizeRange ? ContentLoaders.SizeMaximum
									: item.Kind == OrderKind.LevelRange ? 2 : 1,
								Value = item.Kind == OrderKind.SizeRange ? 64d
									: item.Kind == OrderKind.LevelRange ? ContentLoaders.DefaultLevel
									: item.Kind == OrderKind.OffsetRange ? 0 : 1,
								IsEdited = false, IsTracking = false
							};
							item.Data = rangeSpec;
							view = new RangeSlider(rangeSpec, host.Context);
							(view as RangeSlider).InitializeParts();
							view.DebugName = "hgpp-flbn" + item.Kind;
						} else 
						if (item.Kind == OrderKind.PrimarySeries || item.Kind == OrderKind.SecondarySeries) {
							LimitOrderSpec seriesSpec = new LimitOrderSpec() {
								Orientation = InputEvent.Vertical, Lifetime = TimeInForce.Session,
								Activation = Trigger.None, State = NodeState.Visible,
								Anchor = AnchorKind.Center, HandleState = NodeState.Visible,
								Minimum = 0d, Maximum = 1d, IsEdited = false,
								Mode = item.Kind == OrderKind.PrimarySeries ? FlipMode.Primary : FlipMode.Secondary
							};
							item.Data = seriesSpec;
							view = new ChartSeriesGroup(seriesSpec, host.Context);
							(view as ChartSeriesGroup).BuildSeries();
							view.DebugName = "hgpp-pcc";
						} else {
							item.Data = null;
							view = CreateButton(item.GetTitle());
						}
					} else if (item.Mode == ItemMode.Folder) {
						item.Data = null;
						view = CreateButton(item.GetTitle());
					} else if (item.Mode == ItemMode.Entry) {
						item.Data = null;
						view = CreateLinkCard(item.Link);
					} else if (item.Mode == ItemMode.Header) {
						view = CreateButton(item.GetTitle());
					} else if (item.Mode == ItemMode.Widget) {
						if (item.SourceType == ItemSourceKind.Button) {
							view = CreateButton(item.GetTitle());
						} else if (item.SourceType == ItemSourceKind.Range) {
							ArcOptions priceSpec = item.Data as ArcOptions;
							// RangeLow and RangeHigh specs are clamped to whole levels; with a
							// LevelCount of 5, for example, the range runs 0 to 4.
							if ((priceSpec as IDirtyState).Mode == FlipMode.RangeLow
							|| (priceSpec as IDirtyState).Mode == FlipMode.RangeHigh) {
								priceSpec.Minimum = 0d;
								priceSpec.Maximum = ScaleConstants.LevelCount - 1;
							}
							view = new RangeSlider(item.Data as StopOrderSpec, host.Context);
							(view as RangeSlider).InitializeParts();
							view.DebugName = "hgpp-dlbn" + item.Data.Mode;
						} else if (item.SourceType == ItemSourceKind.Series) {
							view = new ChartSeriesGroup(item.Data as LimitOrderSpec, host.Context);
							(view as ChartSeriesGroup).BuildSeries();
							view.DebugName = "hgpp-ncc" + item.Data.Mode;
						} else if (item.SourceType == ItemSourceKind.Slider) {
							view = new SingleSlider(item.Data as LabelSpec, host.Context);
							(view as SingleSlider).BuildParts();
							view.DebugName = "nflm-pddm" + item.Data.Mode;
						}
						// Widget views take their first visibility from their existing data; views
						// for other modes keep their constructed state.
						if (view != null) {
							IDirtyState data = item.Data;
							view.State = data.State;
						}
					}
					if (view != null) {
						RegisterItem(view.Id, item);
						PrimaryPanel.AddChild(view);
						// The counts differ only when RegisterItem overwrote a duplicate Id, which
						// leaves a panel view without its own map entry.
						if (itemsByKey.Count != PrimaryPanel.Children.Count) {
							ConsoleLogger.Warning("rhln:nqqp");
						}
						SubscribeItem(view);
						view.OnMessage(Session.Orientation);
						if (view is CardView) {
							(view as CardView).SetTopBadge(item.Badge);
						}
					}
				}
			}
			// BuildTrail and UpdateLayout both read CurrentItem, so they must follow the
			// registration loop that defines it.
			BuildTrail();
			UpdateLayout();
			if (notify) {
				Session.Select(CurrentItem);
				NotifySelection(CurrentItem);
			}
		}

		/// <summary>
		/// Returns the first registered node whose data has the given quality, skipping nodes
		/// without data, or null if none match. The overload below also matches the data's Mode.
		/// </summary>
		public MenuNode FindItemByKind(RenderQuality role)
		{
			MenuNode resu = null;
			foreach (MenuNode item in itemsByKey.Values) {
				if (item.Data != null && item.Data.Quality == role) {
					resu = item;
					break;
				}
			}
			return resu;
		}

		public MenuNode FindItemByKind(RenderQuality role, FlipMode code)
		{
			MenuNode resu = null;
			foreach (MenuNode item in itemsByKey.Values) {
				if (item.Data != null
					&& item.Data.Quality == role
					&& item.Data.Mode == code) {
					resu = item;
					break;
				}
			}
			return resu;
		}

		/// <summary>
		/// Same first-match search by Action kind; per-menu rules use it to find the child they
		/// update.
		/// </summary>
		MenuNode FindItemOfKind(OrderKind kind)
		{
			MenuNode resu = null;
			foreach (MenuNode item in itemsByKey.Values) {
				if (item.Mode == ItemMode.Action && item.Kind == kind) {
					resu = item;
					break;
				}
			}
			return resu;
		}

		/// <summary>
		/// Returns the DisplayText of the first Caption node with this mode and key, or an empty
		/// string. The matching view is taken to be a SingleSlider.
		/// </summary>
		public string GetLabelText(FlipMode code, string key)
		{
			string resu = "";
			foreach (HybridViewBase view in PrimaryPanel.Children) {
				MenuNode item = itemsByKey[view.Id];
				if (item.Data != null && item.Data.Quality == RenderQuality.Caption
					&& item.Data.Mode == code
					&& item.Key == key) {
					resu = (view as SingleSlider).DisplayText;
					break;
				}
			}
			return resu;
		}

		/// <summary>
		/// A null queue means a full sync; otherwise only views whose Data is in changes.Pending
		/// take the data-driven updates. The root card is synced first from the current node's
		/// CommandItem. Each panel view then gets its visibility and, by type, command state, label
		/// text, slider value or series setup. ResizeAreas runs once a visibility or label change
		/// calls for relayout.
		/// </summary>
		public void SyncFromItems(DirtyQueue changes)
		{
			bool syncAll = (changes == null);
			bool relayout = false;
			MenuNode current = CurrentItem;
			if (current != null && current.Data != null && current.Data is CommandItem) {
				CommandItem rootCommand = (current.Data as CommandItem);
				if (rootCommand.IsDirty || rootCommand.IsLabelDirty) {
					rootCard.ApplyState(rootCommand.IsDirty, rootCommand.IsChecked,
						rootCommand.IsDisabled, rootCommand.IsLabelDirty, rootCommand.Caption);
					// Dirty flags are cleared once applied, so the next partial sync does not
					// apply them again.
					rootCommand.IsDirty = false;
					rootCommand.IsLabelDirty = false;
				}
				rootCard.LabelText = rootCommand.Text;
				if (rootCommand.IsSelected) {
					rootCard.Select();
				} else {
					rootCard.Deselect();
				}
				// Here the root card's badge flags are only reset; UpdateLayout sets its top badge
				// from the depth.
				if (rootCommand.TopBadgeChanged) {
					rootCommand.TopBadgeChanged = false;
				}
				if (syncAll || rootCommand.BottomBadgeChanged) {
					rootCommand.BottomBadgeChanged = false;
				}
			}
			if (PrimaryPanel.Children.Count != itemsByKey.Count) {
				ConsoleLogger.Warning("rhln:cchn-1");
			}
			foreach (HybridViewBase view in PrimaryPanel.Children) {
				if (!itemsByKey.ContainsKey(view.Id)) {
					ConsoleLogger.Warning("rhln:cchn-2");
				}
				MenuNode item = itemsByKey[view.Id];
				NodeState state = view.State;
				// A node with data follows its data's State when it is in scope. A node without
				// data keeps the view's state, except in a full sync, where the node's own State
				// wins.
				if (item.Data != null) {
					if (syncAll || changes.Pending.Contains(item.Data)) {
						state = item.Data.State;
					}
				} else {
					if (syncAll) {
						state = item.State;
					}
				}
				if (view.State != state) {
					view.State = state;
					relayout = true;
				}
				if (item.Data != null) {
					if (syncAll || changes.Pending.Contains(item.Data)) {
						// Live-quality nodes are also handed to the host before their view is
						// updated.
						if (item.Data.Quality == RenderQuality.Live) {
							host.SyncItem(item);
						}
						if (view is CardView) {
							CardView card = view as CardView;
							CommandItem command = item.Data as CommandItem;
							// In the order of the fields read at the root card above, the
							// ApplyState arguments are: dirty, checked, disabled, label-dirty,
							// caption.
							if (syncAll || command.IsDirty || command.IsLabelDirty) {
								card.ApplyState(command.IsDirty, command.IsChecked,
									command.IsDisabled, command.IsLabelDirty, command.Caption);
								command.IsDirty = false;
								command.IsLabelDirty = false;
							}
							card.LabelText = command.Text;
							if (command.IsSelected) {
								card.Select();
							} else {
								card.Deselect();
							}
							if (syncAll || command.TopBadgeChanged) {
								card.SetTopBadge(command.Badge);
								command.TopBadgeChanged = false;
							}
							if (syncAll || command.BottomBadgeChanged) {
								card.SetBottomBadge(command.BottomBadge);
								command.BottomBadgeChanged = false;
							}
						} else if (view is SingleSlider) {
							SingleSlider slider = view as SingleSlider;
							LabelSpec labelSpec = item.Data as LabelSpec;
							// A LabelRenderer builds its text through Render on each sync; a plain
							// LabelSpec supplies fixed Text.
							if (labelSpec is LabelRenderer) {
								slider.DisplayText = (labelSpec as LabelRenderer).Render();
							} else {
								slider.DisplayText = labelSpec.Text;
							}
							relayout = true;
						} else if (view is RangeSlider) {
							ArcOptions priceSpec = item.Data as ArcOptions;
							RangeSlider range = view as RangeSlider;
							// Only values that differ are written, then the slider lays itself out
							// once.
							if (range.MaximumValue != priceSpec.Maximum) {
								range.MaximumValue = priceSpec.Maximum;
							}
							if (range.Value != priceSpec.Value) {
								range.Value = priceSpec.Value;
							}
							range.UpdateLayout();
						} else if (view is ChartSeriesGroup && view.State == NodeState.Visible) {
							LimitOrderSpec seriesSpec = item.Data as LimitOrderSpec;
							if (seriesSpec.Setup != null) {
								ChartSeriesGroup series = (ChartSeriesGroup)view;
								seriesSpec.Setup.Easing = Easing.Normal;
								series.ApplySetup(seriesSpec.Setup);
								series.SetHandleValue(seriesSpec.HandleValue);
								series.SetFrameValue(seriesSpec.FrameValue);
								series.SetRootValue(seriesSpec.RootValue);
							}
						}
					}
				}
				if (relayout) {
					ResizeAreas();
				}
			}
		}

		public void RefreshRoot()
		{
			rootCard.Select();
		}

		public void ResetRoot()
		{
			rootCard.Deselect();
		}

		/// <summary>
		/// Matches the target by reference and sets the top badge on its card; non-card views and
		/// nodes not on the panel are ignored.
		/// </summary>
		public void SetItemAction(HandleStyle style, MenuNode target)
		{
			foreach (HybridViewBase view in PrimaryPanel.Children) {
				if (view is CardView) {
					MenuNode item = itemsByKey[view.Id];
					if (target == item) {
						(view as CardView).SetTopBadge(style);
					}
				}
			}
		}

		/// <summary>
		/// Marks the target's card dirty with the given checked state, leaves it enabled and passes
		/// no caption.
		/// </summary>
		public void SetItemChecked(bool isChecked, MenuNode target)
		{
			foreach (HybridViewBase view in PrimaryPanel.Children) {
				if (view is CardView) {
					MenuNode item = itemsByKey[view.Id];
					if (target == item) {
						(view as CardView).ApplyState(true, 
							isChecked, false, false, null);
					}
				}
			}
		}

		/// <summary>
		/// Changes only the view. A later full SyncFromItems resets it from the node's data or the
		/// node's own State.
		/// </summary>
		public void SetItemVisibility(bool visible, MenuNode target)
		{
			foreach (HybridViewBase view in PrimaryPanel.Children) {
				MenuNode item = itemsByKey[view.Id];
				if (target == item) {
					view.State = visible ? NodeState.Visible : NodeState.Hidden;
				}
			}
		}

		/// <summary>
		/// Acts only when the target's data is a LimitOrderSpec. The effect is cloned so that
		/// forcing Normal easing leaves the caller's effect alone. The clone's Angle, Value and
		/// Opacity feed the handle, frame and root values.
		/// </summary>
		public void UpdatePriceLevel(Effect effect, MenuNode target)
		{
			if (target != null && target.Data is LimitOrderSpec) {
				foreach (HybridViewBase view in PrimaryPanel.Children) {
					MenuNode item = itemsByKey[view.Id];
					if (target == item) {
						Effect copy = effect.Clone();
						copy.Setup.Easing = Easing.Normal;
						(view as ChartSeriesGroup).ApplySetup(copy.Setup);
						(view as ChartSeriesGroup).SetHandleValue(copy.Angle);
						(view as ChartSeriesGroup).SetFrameValue(copy.Value);
						(view as ChartSeriesGroup).SetRootValue(copy.Opacity);
					}
				}
			}
		}

		/// <summary>
		/// Applies FirstEffect to the root card and both panels. ApplyEndMargins does the same with
		/// SecondEffect, and UpdateLayout calls the two in that order.
		/// </summary>
		public void ApplyStartMargins()
		{
			rootCard.PressTile(ContentLoaders.FirstEffect, true, true);
			ItemTools.ApplyStyle(PrimaryPanel, ContentLoaders.FirstEffect, true);
			ItemTools.ApplyStyle(SecondaryPanel, ContentLoaders.FirstEffect, true);
		}

		public void ApplyEndMargins()
		{
			rootCard.OnDetach(ContentLoaders.SecondEffect, true);
			ItemTools.ResetStyle(PrimaryPanel, ContentLoaders.SecondEffect, true);
			ItemTools.ResetStyle(SecondaryPanel, ContentLoaders.SecondEffect, true);
		}

		/// <summary>
		/// Session.Update and the root resize always run. refreshItems adds a refresh of both
		/// panels, a resize and repositioning of the secondary frame.
		/// </summary>
		public void Refresh(bool refreshItems)
		{
			Session.Update();
			rootCard.OnResize();
			if (refreshItems) {
				ItemTools.RefreshAll(PrimaryPanel);
				ItemTools.RefreshAll(SecondaryPanel);
				ResizeAreas();
				PositionSecondaryFrame();
			}
		}

		public void ResetLayouts()
		{
			rootCard.LayoutDescription();
			foreach (HybridViewBase view in PrimaryPanel.Children) {
				if (view is CardView) {
					(view as CardView).LayoutDescription();
				}
			}
			foreach (HybridViewBase view in SecondaryPanel.Children) {
				if (view is CardView) {
					(view as CardView).LayoutDescription();
				}
			}
		}

		/// <summary>
		/// On an AreaSelect level, each item is marked Selected when its rule's kind equals the
		/// player's area kind, and cleared otherwise. Every item needs a matching rule, since
		/// rule.Kind is read directly.
		/// </summary>
		public void ApplyRangeA()
		{
			if (IsOfKind(OrderKind.AreaSelect)) {
				foreach (MenuNode item in itemsByKey.Values) {
					ConditionRule rule = ContentLoaders.Rules.Conditions.Find(
						delegate (ConditionRule candidate) {
							return candidate.ParentKind == OrderKind.AreaSelect
							&& candidate.Kind == item.Kind;
						});
					SetItemAction(ContentLoaders.Player.AreaKind == rule.Kind ? HandleStyle.Selected : HandleStyle.None, item);
				}
			}
		}

		public void ResetDisplay()
		{
			rootCard.Refresh();
			foreach (HybridViewBase view in PrimaryPanel.Children) {
				if (view is CardView) {
					(view as CardView).Refresh();
				}
			}
			foreach (HybridViewBase view in SecondaryPanel.Children) {
				if (view is CardView) {
					(view as CardView).Refresh();
				}
			}
		}

		/// <summary>
		/// Same as ApplyRangeA for a MarkSelect level, compared against the player's mark kind.
		/// </summary>
		public void ApplyRangeB()
		{
			if (IsOfKind(OrderKind.MarkSelect)) {
				foreach (MenuNode item in itemsByKey.Values) {
					ConditionRule rule = ContentLoaders.Rules.Conditions.Find(
						delegate (ConditionRule candidate) {
							return candidate.ParentKind == OrderKind.MarkSelect
							&& candidate.Kind == item.Kind;
						});
					SetItemAction(ContentLoaders.Player.MarkKind == rule.Kind ? HandleStyle.Selected : HandleStyle.None, item);
				}
			}
		}

		/// <summary>
		/// On a BorderMenu level, only the item whose kind matches the current border style gets a
		/// badge: Playing when borders are active, Paused otherwise. All other items are cleared.
		/// </summary>
		public void ApplyBorders()
		{
			if (IsOfKind(OrderKind.BorderMenu)) {
				foreach (MenuNode item in itemsByKey.Values) {
					if (item.Kind == ContentLoaders.ToKind(ContentLoaders.BorderStyle)) {
						if (ContentLoaders.BorderActive) {
							SetItemAction(HandleStyle.Playing, item);
						} else {
							SetItemAction(HandleStyle.Paused, item);
						}
					} else {
						SetItemAction(HandleStyle.None, item);
					}
				}
			}
		}

		/// <summary>
		/// On an InfoMenu level, the InfoToggle child's check follows Info.IsOn; nothing happens if
		/// that child is absent.
		/// </summary>
		public void ApplyInfoStrip()
		{
			if (IsOfKind(OrderKind.InfoMenu)) {
				MenuNode toggle = FindItemOfKind(OrderKind.InfoToggle);
				if (toggle != null) {
					SetItemChecked(ContentLoaders.Info.IsOn, toggle);
				}
			}
		}

		/// <summary>
		/// Runs only when the current level is parentKind. It writes value into the child of
		/// itemKind and lays out its slider again. Example: on a RateMenu level, UpdateLayout sets
		/// the RateRange child to ContentLoaders.Rate.
		/// </summary>
		public void ApplyVariantRule(OrderKind parentKind, double value, OrderKind itemKind)
		{
			if (IsOfKind(parentKind)) {
				SetRangeValue(value, FindItemOfKind(itemKind));
			}
		}

		/// <summary>
		/// Level of the current node, or 0 when there is none.
		/// </summary>
		int Depth {
			get {
				int resu = 0;
				MenuNode current = CurrentItem;
				if (current != null) {
					resu = current.Level;
				}
				return resu;
			}
		}

		/// <summary>
		/// Depth picks the root's top badge. Depth 0 or less gives DepthRoot, or none in compact
		/// mode. Depths 1 to 9 give Depth1 to Depth9, so depth 3 gives Depth3. Deeper levels keep
		/// their old badge. The root card then takes the root title and the current command text,
		/// and the per-menu Apply steps run. Sizing, positioning and Persist come last, so they act
		/// on the updated items.
		/// </summary>
		public void UpdateLayout()
		{
			int depth = Depth;
			host.UpdateToolbar();
			if (depth <= 0) {
				rootCard.SetTopBadge(ContentLoaders.IsCompact ? HandleStyle.None : HandleStyle.DepthRoot);
			} else if (depth == 1) {
				rootCard.SetTopBadge(HandleStyle.Depth1);
			} else if (depth == 2) {
				rootCard.SetTopBadge(HandleStyle.Depth2);
			} else if (depth == 3) {
				rootCard.SetTopBadge(HandleStyle.Depth3);
			} else if (depth == 4) {
				rootCard.SetTopBadge(HandleStyle.Depth4);
			} else if (depth == 5) {
				rootCard.SetTopBadge(HandleStyle.Depth5);
			} else if (depth == 6) {
				rootCard.SetTopBadge(HandleStyle.Depth6);
			} else if (depth == 7) {
				rootCard.SetTopBadge(HandleStyle.Depth7);
			} else if (depth == 8) {
				rootCard.SetTopBadge(HandleStyle.Depth8);
			} else if (depth == 9) {
				rootCard.SetTopBadge(HandleStyle.Depth9);
			}
			rootCard.ApplyState(false, false, false, true, GetRootTitle());
			MenuNode current = CurrentItem;
			if (current != null && current.Data != null 
				&& current.Data is CommandItem) {
				rootCard.LabelText = (current.Data as CommandItem).Text;
			} else {
				rootCard.LabelText = "";
			}
			ApplyStartMargins();
			ApplyEndMargins();
			ResetDisplay();
			ResetLayouts();
			ApplyPolarity();
			ApplyStatusFlags();
			// These replace the defaults BuildItems gave the range specs with the live values from
			// ContentLoaders.
			ApplyVariantRule(OrderKind.RateMenu, ContentLoaders.Rate, OrderKind.RateRange);
			ApplyVariantRule(OrderKind.OffsetMenu, ContentLoaders.Offset, OrderKind.OffsetRange);
			ApplyVariantRule(OrderKind.SizeMenu, ContentLoaders.CellSize, OrderKind.SizeRange);
			ApplyVariantRule(OrderKind.LevelMenu, ContentLoaders.DefaultLevel, OrderKind.LevelRange);
			ApplySeriesRule(OrderKind.PrimarySeriesMenu, ContentLoaders.FirstEffect, OrderKind.PrimarySeries);
			ApplySeriesRule(OrderKind.SecondarySeriesMenu, ContentLoaders.SecondEffect, OrderKind.SecondarySeries);
			host.UpdateControls();
			ApplyInfoStrip();
			ApplyRangeA();
			ApplyRangeB();
			ApplyBorders();
			ApplyLinkVisibility();
			ApplyModeFlags();
			ApplyLinkTexts();
			Refresh(true);
			RefreshAll(true, false);
			Persist();
		}

		/// <summary>
		/// Session.Update runs first. resize recomputes frame sizes; reposition moves the primary
		/// frame to the layout location and places the secondary frame relative to it.
		/// </summary>
		public void RefreshAll(bool reposition, bool resize)
		{
			Session.Update();
			if (resize) {
				ResizeAreas();
			}
			if (reposition) {
				primaryFrame.SetPosition(
					Session.Layout.Bounds.Location.X,
					Session.Layout.Bounds.Location.Y);
				PositionSecondaryFrame();
			}
		}

		/// <summary>
		/// The secondary frame sits one cell plus a gap below the layout location, or above it when
		/// flipped. CellSize is integral, so the gap rounds down: with CellSize 64 the gap is 2,
		/// and the frame lands 66 away.
		/// </summary>
		void PositionSecondaryFrame()
		{
			int gap = ContentLoaders.CellSize / 30;
			if (Session.Layout.IsFlipped) {
				secondaryFrame.SetPosition(
					Session.Layout.Bounds.Location.X,
					Session.Layout.Bounds.Location.Y - gap - ContentLoaders.CellSize);
			} else {
				secondaryFrame.SetPosition(
					Session.Layout.Bounds.Location.X,
					Session.Layout.Bounds.Location.Y + gap + ContentLoaders.CellSize);
			}
		}

		/// <summary>
		/// Shows or hides the primary frame. The secondary frame shows only if it is also switched
		/// on in the session.
		/// </summary>
		public void SetDirection(bool visible)
		{
			NodeState state = visible ? NodeState.Visible : NodeState.Hidden;
			primaryFrame.State = state;
			UpdateSecondaryVisibility(visible);
		}

		/// <summary>
		/// Removes every panel view whose node Key equals key. index steps back after each removal
		/// so the child that moved into that slot is checked too.
		/// </summary>
		public void RemoveByName(string key)
		{
			int index = 0;
			for (index = 0; index < PrimaryPanel.Children.Count; index++) {
				HybridViewBase view = PrimaryPanel.Children[index];
				if (itemsByKey[view.Id].Key == key) {
					UnsubscribeItem(view);
					UnregisterItem(view.Id);
					PrimaryPanel.RemoveChild(view);
					view.Dispose();
					index--;
				}
			}
		}

		/// <summary>
		/// Does nothing while the keyboard is open. Otherwise it resets the offset. If the first
		/// slider's bounds reach past the target's top, the primary view moves up by the overlap.
		/// Example: a slider at Y 100 with height 50 ends at 150; a target at Y 120 gives an offset
		/// of 30, so the view sits 30 above the layout Y.
		/// </summary>
		public void AdjustOffset(Bounds target)
		{
			if (ContentLoaders.Keyboard.IsOpen) {
				return;
			}
			Session.ScrollOffset = 0;
			Bounds source = null;
			if (target != null) {
				source = FirstSourceItem;
				if (source != null) {
					double bottom = (source.Location.Y + source.Size.Height);
					double top = target.Location.Y;
					double overlap = bottom - top;
					if (overlap > 0) {
						Session.ScrollOffset = overlap;
					}
				}
			}
			if (Session.ScrollOffset == 0) {
				(PrimaryView as HybridViewBase).Y = Session.Layout.Bounds.Location.Y;
			} else {
				(PrimaryView as HybridViewBase).Y
					= Session.Layout.Bounds.Location.Y - Session.ScrollOffset;
			}
		}

		/// <summary>
		/// Panel children and Session.Links.Children are kept index-aligned. The removal pass
		/// deletes the same index from both. The insert pass puts each missing link at its position
		/// in ContentLoaders.Sources.Items, so the panel follows that order.
		/// </summary>
		public void SyncLinks()
		{
			// Every panel child must be a CardView here, since its Tooltip is read without a
			// check. Cards whose link no longer exists are removed along with their link node.
			int index = 0;
			for (index = 0; index < PrimaryPanel.Children.Count; index++) {
				CardView card = PrimaryPanel.Children[index] as CardView;
				if (ContentLoaders.Sources.Get(card.Tooltip) == null) {
					UnsubscribeItem(card);
					UnregisterItem(card.Id);
					PrimaryPanel.RemoveChild(card);
					card.Dispose();
					Session.Links.Children.RemoveAt(index);
					index--;
				}
			}
			for (index = 0; index < ContentLoaders.Sources.Items.Count; index++) {
				SourceItem link = ContentLoaders.Sources.Items[index];
				HybridViewBase view = PrimaryPanel.Children.Find(
					delegate (HybridViewBase candidate) {
						return candidate.Tooltip == link.Id;
					});
				// A missing link gets a new card and Entry node at the link's index; an existing
				// card only has its title applied again.
				if (view == null) {
					view = CreateLinkCard(link);
					// New link nodes take the current node as parent, so CurrentItem stays the
					// same after insertion.
					MenuNode item = new MenuNode() {
						Mode = ItemMode.Entry,
						SourceType = ItemSourceKind.Button,
						Link = link,
						Parent = this.CurrentItem
					};
					Session.Links.Children.Insert(index, item);
					RegisterItem(view.Id, item);
					PrimaryPanel.InsertChildAt(index, view);
					SubscribeItem(view);
				} else {
					(view as CardView).ApplyState(false, false,
						false, true, link.Title);
				}
			}
			UpdateOrdering();
		}

		/// <summary>
		/// Needs at least two children. While more sources remain, the last child is hidden, and
		/// with exactly two children the first is hidden too. Otherwise the last child is shown and
		/// a hidden first child is shown again. Example: two children with HasMore leave both
		/// hidden. ResizeAreas then refits the frame.
		/// </summary>
		public void UpdateOrdering()
		{
			if (PrimaryPanel != null
				&& PrimaryPanel.Children != null
				&& PrimaryPanel.Children.Count > 1) {
				HybridViewBase view = PrimaryPanel.Children[PrimaryPanel.Children.Count - 1];
				if (ContentLoaders.Sources.HasMore) {
					view.State = NodeState.Hidden;
					if (PrimaryPanel.Children.Count == 2) {
						PrimaryPanel.Children[0].State = NodeState.Hidden;
					}
				} else {
					view.State = NodeState.Visible;
					if (PrimaryPanel.Children[0].State == NodeState.Hidden) {
						PrimaryPanel.Children[0].State = NodeState.Visible;
					}
				}
				ResizeAreas();
			}
		}

		/// <summary>
		/// The primary length is the content length, capped at five cells and then at the available
		/// space less one cell for the root card. The scroll panel is set to that length,
		/// recalculated, and its real size read back. Example, horizontal with CellSize 64: three
		/// buttons give 192, under the 320 cap. With 150 available the length becomes 86, and the
		/// frame is 64 plus the scroll width wide and 64 high.
		/// </summary>
		public void ResizeAreas()
		{
			rootCard.OnResize();
			double width = primaryFrame.Width;
			double height = primaryFrame.Height;
			double primaryLength =
				System.Math.Min(
					PrimaryContentLength(), ContentLoaders.CellSize * 5);
			double paneWidth = 0d;
			double paneHeight = 0d;
			double trailWidth, trailHeight, trailLength;
			if (Session.PrimaryLayout.Orientation == InputEvent.Horizontal) {
				primaryLength = System.Math.Min(primaryLength,
					Session.Layout.Available.Width - ContentLoaders.CellSize);
				Session.PrimaryLayout.Bounds.Size.Width = primaryLength;
				paneWidth = Session.PrimaryLayout.Bounds.Size.Width;
				PrimaryScroll.SetBounds(ContentLoaders.CellSize, 0, paneWidth, ContentLoaders.CellSize);
				PrimaryPane.RecalculateAll();
				paneWidth = PrimaryScroll.Width;
				Session.PrimaryLayout.Bounds.Size.Width = paneWidth;
				width = ContentLoaders.CellSize + paneWidth;
				height = ContentLoaders.CellSize;
			} else {
				primaryLength = System.Math.Min(primaryLength,
					Session.Layout.Available.Height - ContentLoaders.CellSize);
				Session.PrimaryLayout.Bounds.Size.Height = primaryLength;
				paneHeight = Session.PrimaryLayout.Bounds.Size.Height;
				PrimaryScroll.SetBounds(0, ContentLoaders.CellSize, ContentLoaders.CellSize, paneHeight);
				PrimaryPane.RecalculateAll();
				paneHeight = PrimaryScroll.Height;
				Session.PrimaryLayout.Bounds.Size.Height = paneHeight;
				width = ContentLoaders.CellSize;
				height = ContentLoaders.CellSize + paneHeight;
			}
			primaryFrame.SetSize(width, height);
			Session.Layout.Arrange();
			trailWidth = secondaryFrame.Width;
			trailHeight = secondaryFrame.Height;
			// The trail is measured the same way, but its scroll panel starts at the frame origin
			// instead of after a root cell.
			trailLength = System.Math.Min(
				SecondaryContentLength(), ContentLoaders.CellSize * 5);
			if (Session.SecondaryLayout.Orientation == InputEvent.Horizontal) {
				trailLength = System.Math.Min(trailLength,
					Session.Layout.Available.Width - ContentLoaders.CellSize);
				Session.SecondaryLayout.Bounds.Size.Width = trailLength;
				paneWidth = Session.SecondaryLayout.Bounds.Size.Width;
				SecondaryScroll.SetBounds(0, 0, paneWidth, ContentLoaders.CellSize);
				SecondaryPane.RecalculateAll();
				paneWidth = SecondaryScroll.Width;
				Session.SecondaryLayout.Bounds.Size.Width = paneWidth;
				trailWidth = ContentLoaders.CellSize + paneWidth;
				trailHeight = ContentLoaders.CellSize;
			} else {
				trailLength = System.Math.Min(trailLength,
					Session.Layout.Available.Height - ContentLoaders.CellSize);
				Session.SecondaryLayout.Bounds.Size.Height = trailLength;
				paneHeight = Session.SecondaryLayout.Bounds.Size.Height;
				SecondaryScroll.SetBounds(0, 0, ContentLoaders.CellSize, paneHeight);
				SecondaryPane.RecalculateAll();
				paneHeight = SecondaryScroll.Height;
				Session.SecondaryLayout.Bounds.Size.Height = paneHeight;
				trailWidth = ContentLoaders.CellSize;
				trailHeight = ContentLoaders.CellSize + paneHeight;
			}
			secondaryFrame.SetSize(trailWidth, trailHeight);
		}

		/// <summary>
		/// When key differs from the selected key, the highlight goes to the matching card, and
		/// only on a GroupMenu level. When key equals it, including both being null, the root card
		/// takes the highlight.
		/// </summary>
		public void ForwardEdit(Bounds start, Bounds end, NodeState state, bool animate, string key)
		{
			if (SelectedKey != key) {
				if (IsOfKind(OrderKind.GroupMenu)) {
					foreach (HybridViewBase view in PrimaryPanel.Children) {
						string itemKey = itemsByKey[view.Id].Key;
						if (itemKey == key) {
							(view as CardView).PositionHighlight(start, end, state, animate);
						}
					}
				}
			} else {
				rootCard.PositionHighlight(start, end, state, animate);
			}
		}

		/// <summary>
		/// With no selected key, the root card's highlight is shown before the host persists.
		/// </summary>
		public void Persist()
		{
			if (string.IsNullOrEmpty(SelectedKey)) {
				rootCard.ShowHighlight();
			}
			host.Persist();
		}

		/// <summary>
		/// On a GroupMenu level, sets or clears the Marked badge on cards whose node Key equals
		/// key.
		/// </summary>
		public void SetGroupState(string key, bool marked)
		{
			if (IsOfKind(OrderKind.GroupMenu)) {
				foreach (HybridViewBase view in PrimaryPanel.Children) {
					string itemKey = itemsByKey[view.Id].Key;
					if (itemKey == key) {
						(view as CardView).SetTopBadge(marked ?
							HandleStyle.Marked : HandleStyle.None);
					}
				}
			}
		}

		/// <summary>
		/// Enables each switch child from the scene for the current key. SwitchFirst is on when the
		/// scene is not primary. SwitchBoth is on when IsPrimary equals IsReversed, SwitchEither
		/// when they differ. Example: primary and not reversed leaves only SwitchEither enabled.
		/// Every child must have Data, since its Quality is read directly.
		/// </summary>
		public void ApplyModeFlags()
		{
			if (IsSwitchGroup) {
				SceneDescription scene = ContentLoaders.GetScene(CurrentItem.Key);
				foreach (HybridViewBase view in PrimaryPanel.Children) {
					MenuNode item = itemsByKey[view.Id];
					if (item.Data.Quality == RenderQuality.SwitchFirst) {
						bool firstOn = !scene.IsPrimary;
						(item.Data as CommandItem).IsDisabled = !firstOn;
						(view as CardView).ApplyState(true, false, !firstOn, false, null);
					} else if (item.Data.Quality == RenderQuality.SwitchBoth) {
						bool bothOn = ((scene.IsPrimary && scene.IsReversed)
							|| (!scene.IsPrimary && !scene.IsReversed));
						(item.Data as CommandItem).IsDisabled = !bothOn;
						(view as CardView).ApplyState(true, false, !bothOn, false, null);
					} else if (item.Data.Quality == RenderQuality.SwitchEither) {
						bool eitherOn = ((scene.IsPrimary && !scene.IsReversed)
							|| (!scene.IsPrimary && scene.IsReversed));
						(item.Data as CommandItem).IsDisabled = !eitherOn;
						(view as CardView).ApplyState(true, false, !eitherOn, false, null);
					}
				}
			}
		}

		/// <summary>
		/// On an InfoMenu level, shows either PositiveItem or NegativeItem, depending on
		/// IsPositive. The node's State is written as well as the view's, so a full sync on a node
		/// without data keeps the choice.
		/// </summary>
		public void ApplyPolarity()
		{
			if (IsOfKind(OrderKind.InfoMenu)) {
				foreach (HybridViewBase view in PrimaryPanel.Children) {
					MenuNode item = itemsByKey[view.Id];
					if (item.Kind == OrderKind.PositiveItem) {
						item.State = ContentLoaders.Context.Options.IsPositive
							? NodeState.Visible : NodeState.Hidden;
						(view as CardView).State = item.State;
					}
					if (item.Kind == OrderKind.NegativeItem) {
						item.State = ContentLoaders.Context.Options.IsPositive
							? NodeState.Hidden : NodeState.Visible;
						(view as CardView).State = item.State;
					}
				}
			}
		}

		/// <summary>
		/// On a StatusMenu level, status items show when any alert exists, and their check follows
		/// recording. The hint shows only for a recording guest with no alerts.
		/// </summary>
		public void ApplyStatusFlags()
		{
			if (IsOfKind(OrderKind.StatusMenu)) {
				NodeState itemState = ContentLoaders.Context.Alerts.Count > 0
					? NodeState.Visible : NodeState.Hidden;
				bool recording = ContentLoaders.Player.IsRecording;
				NodeState hintState = (ContentLoaders.IsGuest && ContentLoaders.Player.IsRecording
					&& ContentLoaders.Context.Alerts.Count == 0)
					? NodeState.Visible : NodeState.Hidden;
				foreach (HybridViewBase view in PrimaryPanel.Children) {
					MenuNode item = itemsByKey[view.Id];
					if (item.Kind == OrderKind.StatusItem) {
						item.State = itemState;
						(view as CardView).State = item.State;
						(view as CardView).ApplyState(true, recording, false, false, null);
					} else if (item.Kind == OrderKind.StatusHint) {
						item.State = hintState;
						(view as CardView).State = item.State;
					}
				}
			}
		}

		/// <summary>
		/// On a LinkList level, sets the label of the card whose Tooltip equals key to the count,
		/// so 7 gives "7". Every child must be a CardView.
		/// </summary>
		public void SetItemText(string key, int count)
		{
			if (IsOfKind(OrderKind.LinkList)) {
				foreach (HybridViewBase view in PrimaryPanel.Children) {
					CardView card = view as CardView;
					MenuNode item = itemsByKey[view.Id];
					if (card.Tooltip == key) {
						card.LabelText = "" + count;
					}
				}
			}
		}
		#endregion

		#region PRIVATE METHODS

		/// <summary>
		/// Sizes the layout from the main view, creates and positions both frames, and builds the
		/// root card. Attach calls this with an empty map, so the root card starts with the
		/// fallback icon title. The scroll panels come from the panes, each pane's ItemValue is
		/// pointed at its frame, and root events are hooked last.
		/// </summary>
		void CreateFrames()
		{
			Size frameSize = (ContentLoaders.Context as ChartContext)
				.MainView.Bounds.Size;
			Session.Layout.Bounds.Aspect = frameSize.Aspect;
			Session.Layout.Available = frameSize.Clone();
			primaryFrame = new ContainerFrame(host.Context);
			primaryFrame.DebugName = "cpbn";
			primaryFrame.SetPosition(Session.Layout.Bounds.Location.X,
				Session.Layout.Bounds.Location.Y);
			secondaryFrame = new ContainerFrame(host.Context);
			secondaryFrame.DebugName = "bpbn";
			PositionSecondaryFrame();
			SetFrameLayers();
			rootCard = new CardView(GetRootTitle(), null, HandleKind.Root,
				false, host.Context);
			rootCard.BuildLayers();
			rootCard.DebugName = "glnp";
			rootCard.PressTile(ContentLoaders.FirstEffect, true, true);
			rootCard.OnDetach(ContentLoaders.SecondEffect, true);
			rootCard.SetPosition(0, 0);
			primaryFrame.AddChild(rootCard);
			primaryFrame.AddChild(PrimaryScroll);
			secondaryFrame.AddChild(SecondaryScroll);
			PrimaryPane.ItemValue = primaryFrame;
			SecondaryPane.ItemValue = secondaryFrame;
			SubscribeRoot();
		}

		/// <summary>
		/// Buttons get no Tooltip; their node is found only through itemsByKey.
		/// </summary>
		CardView CreateButton(string title)
		{
			CardView resu = new CardView(title, null,
				false, false, NodeState.Visible, false,
				HandleStyle.None, HandleKind.Item, false, false,
				host.Context) {
				isFlipped = false
			};
			resu.BuildLayers();
			resu.DebugName = "nnf-bnd:" + title;
			return resu;
		}

		/// <summary>
		/// Tooltip holds the link Id, which SyncLinks and SetItemText match against; the counter
		/// goes in as the second text argument.
		/// </summary>
		CardView CreateLinkCard(SourceItem link)
		{
			CardView resu = new CardView(
				link.Title, "" + link.Counter,
				!link.IsEnabled, false, NodeState.Visible, false,
				HandleStyle.None, HandleKind.Item, false,
				false, host.Context);
			resu.BuildLayers();
			resu.DebugName = "dcnm";
			resu.Tooltip = link.Id;
			return resu;
		}

		/// <summary>
		/// Both frames share one z-order value.
		/// </summary>
		void SetFrameLayers()
		{
			primaryFrame.ZIndex = 11008;
			secondaryFrame.ZIndex = 11008;
		}

		/// <summary>
		/// Uses the icon path for OrderKind.plgp when there is no current node or its title is
		/// empty; GetTitle applies the same fallback to any node.
		/// </summary>
		string GetRootTitle()
		{
			string title = "";
			if (CurrentItem != null) {
				title = CurrentItem.GetTitle();
			}
			if (string.IsNullOrEmpty(title)) {
				title = ContentLoaders.IconPath("" + OrderKind.plgp);
			}
			return title;
		}

		string GetTitle(MenuNode item)
		{
			string title = "";
			if (item != null) {
				title = item.GetTitle();
			}
			if (string.IsNullOrEmpty(title)) {
				title = ContentLoaders.IconPath("" + OrderKind.plgp);
			}
			return title;
		}

		/// <summary>
		/// Sums over every registered node, shown or not. A Button counts one cell, a Range two
		/// cells plus 100, a Series eight cells, a Slider two cells, and anything else nothing.
		/// Example with CellSize 64: one Range and one Button give 228 + 64 = 292.
		/// </summary>
		double PrimaryContentLength()
		{
			double resu = 0;
			if (itemsByKey != null) {
				foreach (MenuNode item in itemsByKey.Values) {
					if (item.SourceType == ItemSourceKind.Button) {
						resu = resu + ContentLoaders.CellSize;
					} else
					if (item.SourceType == ItemSourceKind.Range) {
						resu = resu + (ContentLoaders.CellSize * 2 + 100);
					} else if (item.SourceType == ItemSourceKind.Series) {
						resu = resu + (ContentLoaders.CellSize * 2 * 4);
					} else if (item.SourceType == ItemSourceKind.Slider) {
						resu = resu + (ContentLoaders.CellSize * 2);
					}
				}
			}
			return resu;
		}

		/// <summary>
		/// One cell per level of the current node, so a level-3 node gives three cells; 0 when
		/// there is no current node.
		/// </summary>
		double SecondaryContentLength()
		{
			double resu = 0;
			if (CurrentItem != null && CurrentItem.Level > 0) {
				resu = ContentLoaders.CellSize * CurrentItem.Level;
			}
			return resu;
		}

		/// <summary>
		/// A duplicate Id replaces the old node and logs a warning, leaving the map one entry short
		/// of the panel.
		/// </summary>
		void RegisterItem(string id, MenuNode item)
		{
			if (itemsByKey.ContainsKey(id)) {
				itemsByKey[id] = item;
				ConsoleLogger.Warning("rhln:dbl");
			} else {
				itemsByKey.Add(id, item);
			}
		}

		/// <summary>
		/// Removing an Id that is not in the map only logs a warning.
		/// </summary>
		void UnregisterItem(string id)
		{
			if (itemsByKey.ContainsKey(id)) {
				itemsByKey.Remove(id);
			} else {
				ConsoleLogger.Warning("rhln:lpfn");
			}
		}

		void RegisterTrailItem(string id, MenuNode item)
		{
			if (trailByKey.ContainsKey(id)) {
				trailByKey[id] = item;
				ConsoleLogger.Warning("rhln:cbl");
			} else {
				trailByKey.Add(id, item);
			}
		}

		void UnregisterTrailItem(string id)
		{
			if (trailByKey.ContainsKey(id)) {
				trailByKey.Remove(id);
			} else {
				ConsoleLogger.Warning("rhln:gpfn");
			}
		}

		/// <summary>
		/// On a LinkMenu level, the LinkList child shows when there are more than two sources or
		/// the host queue is not empty; two sources and an empty queue hide it.
		/// </summary>
		void ApplyLinkVisibility()
		{
			if (IsOfKind(OrderKind.LinkMenu)) {
				foreach (HybridViewBase view in PrimaryPanel.Children) {
					MenuNode item = itemsByKey[view.Id];
					if (item.Kind == OrderKind.LinkList) {
						item.State = (ContentLoaders.Sources.Items.Count > 2
							|| host.Queue.Length > 0)
							? NodeState.Visible : NodeState.Hidden;
						(view as CardView).State = item.State;
					}
				}
			}
		}

		/// <summary>
		/// Counters go only to links that are not hidden; UpdateOrdering then sets the visibility
		/// of the first and last children.
		/// </summary>
		void ApplyLinkTexts()
		{
			if (IsOfKind(OrderKind.LinkList)) {
				if (ContentLoaders.Sources != null && ContentLoaders.Sources.Items != null) {
					foreach (SourceItem link in ContentLoaders.Sources.Items) {
						if (!link.IsHidden) {
							SetItemText(link.Id, link.Counter);
						}
					}
				}
				UpdateOrdering();
			}
		}

		/// <summary>
		/// Like ApplyVariantRule, for series children; the effect is applied through
		/// UpdatePriceLevel.
		/// </summary>
		void ApplySeriesRule(OrderKind parentKind, Effect effect, OrderKind itemKind)
		{
			if (IsOfKind(parentKind)) {
				UpdatePriceLevel(effect, FindItemOfKind(itemKind));
			}
		}

		/// <summary>
		/// Only StopOrderSpec data is written; the node's slider is then laid out from the new
		/// Value.
		/// </summary>
		void SetRangeValue(double value, MenuNode target)
		{
			if (target != null && target.Data is StopOrderSpec) {
				foreach (HybridViewBase view in PrimaryPanel.Children) {
					MenuNode item = itemsByKey[view.Id];
					if (target == item) {
						(target.Data as StopOrderSpec).Value = value;
						(view as RangeSlider).UpdateLayout();
					}
				}
			}
		}

		void NotifySelection(MenuNode item)
		{
			if (ContentLoaders.Context != null) {
				ContentLoaders.Context.Select(item);
			}
		}

		/// <summary>
		/// Walks up from the current node and inserts a card for each ancestor at index 0, so the
		/// trail reads from the top ancestor down. The current node gets no trail card. Example:
		/// current C under B under A gives the panel A, B, with fallbackIndex 2 and 1.
		/// </summary>
		void BuildTrail()
		{
			ClearTrail();
			MenuNode ancestor = CurrentItem;
			List<MenuNode> ancestors = new List<MenuNode>();
			int index = 1;
			while (ancestor != null && ancestor.Parent != null) {
				ancestors.Add(ancestor.Parent);
				ancestor = ancestor.Parent;
				CardView trailCard = new CardView(GetTitle(ancestor), null,
					HandleKind.Trail, false, host.Context) {
					fallbackIndex = index++ 
				};
				trailCard.BuildLayers();
				trailCard.DebugName = "lggn" + ancestor.Level;
				trailCard.PressTile(ContentLoaders.FirstEffect, true, true);
				trailCard.OnDetach(ContentLoaders.SecondEffect, true);
				SecondaryPanel.InsertChildAt(0, trailCard);
				SubscribeTrailItem(trailCard);
				RegisterTrailItem(trailCard.Id, ancestor);
			}
		}

		/// <summary>
		/// The secondary frame needs both the session toggle and the caller's flag; on bools the
		/// non-short-circuit &amp; gives the same result as &amp;&amp;.
		/// </summary>
		void UpdateSecondaryVisibility(bool visible)
		{
			secondaryFrame.State = Session.ShowSecondary & visible
				? NodeState.Visible : NodeState.Hidden;
		}

		/// <summary>
		/// Flips the session toggle and reapplies visibility from the options flag, not from the
		/// last SetDirection value.
		/// </summary>
		void ToggleSecondary()
		{
			Session.ShowSecondary = !Session.ShowSecondary;
			UpdateSecondaryVisibility(ContentLoaders.Context.Options.SecondaryEnabled);
		}

		/// <summary>
		/// Each handler added is paired with an eventLog tag, and UnsubscribeRoot removes the same
		/// tags. The Drag command kind is given to the root card before its Dragged handler is
		/// attached.
		/// </summary>
		void SubscribeRoot()
		{
			rootCard.SingleTapped += OnRootTapped;
			eventLog.Register("qc");
			rootCard.DoubleTapped += OnRootDoubleTapped;
			eventLog.Register("cd");
			rootCard.UpdateItem(CommandKind.Drag);
			rootCard.Dragged += OnRootDragged;
			eventLog.Register("rd");
		}

		void UnsubscribeRoot()
		{
			rootCard.SingleTapped -= OnRootTapped;
			eventLog.Unregister("qc");
			rootCard.DoubleTapped -= OnRootDoubleTapped;
			eventLog.Unregister("cd");
			rootCard.Dragged -= OnRootDragged;
			eventLog.Unregister("rd");
		}

		/// <summary>
		/// Dispatches on view type, checking CardView first. Each branch has a mirror in
		/// UnsubscribeItem with the same tags. Sliders are set up for taps before their tap handler
		/// is attached.
		/// </summary>
		void SubscribeItem(HybridViewBase view)
		{
			if (view is CardView) {
				view.SingleTapped += OnItemTapped;
				eventLog.Register("lnf");
			} else if (view is RangeSlider) {
				(view as RangeSlider).ValueChanged += OnRangeValueChanged;
				RangeSlider range = view as RangeSlider;
				eventLog.Register("lgbn");
				range.DragStarted += OnRangeDragStarted;
				eventLog.Register("blbn");
				range.DragEnded += OnRangeDragEnded;
				eventLog.Register("clbn");
			} else if (view is ChartSeriesGroup) {
				(view as ChartSeriesGroup).ValueChanged += OnSeriesValueChanged;
				ChartSeriesGroup series = view as ChartSeriesGroup;
				eventLog.Register("rdc");
				series.DragStarted += OnSeriesDragStarted;
				eventLog.Register("gdc");
				series.DragEnded += OnSeriesDragEnded;
				eventLog.Register("ldc");
				series.Committed += OnSeriesCommitted;
				eventLog.Register("hdc");
			} else if (view is SingleSlider) {
				SingleSlider slider = view as SingleSlider;
				slider.UpdateItem(CommandKind.Tap);
				slider.SingleTapped += OnSliderTapped;
				eventLog.Register("mflm");
			}
		}

		void UnsubscribeItem(HybridViewBase view)
		{ 
			if (view is CardView) {
				view.SingleTapped -= OnItemTapped;
				eventLog.Unregister("lnf");
			} else if (view is RangeSlider) {
				(view as RangeSlider).ValueChanged -= OnRangeValueChanged;
				RangeSlider range = view as RangeSlider;
				eventLog.Unregister("lgbn");
				range.DragStarted -= OnRangeDragStarted;
				eventLog.Unregister("blbn");
				range.DragEnded -= OnRangeDragEnded;
				eventLog.Unregister("clbn");
			} else if (view is ChartSeriesGroup) {
				(view as ChartSeriesGroup).ValueChanged -= OnSeriesValueChanged;
				ChartSeriesGroup series = view as ChartSeriesGroup;
				eventLog.Unregister("rdc");
				series.DragStarted -= OnSeriesDragStarted;
				eventLog.Unregister("gdc");
				series.DragEnded -= OnSeriesDragEnded;
				eventLog.Unregister("ldc");
				series.Committed -= OnSeriesCommitted;
				eventLog.Unregister("hdc");
			} else if (view is SingleSlider) {
				SingleSlider slider = view as SingleSlider;
				slider.SingleTapped -= OnSliderTapped;
				eventLog.Unregister("mflm");
			}
		}

		void SubscribeTrailItem(HybridViewBase view)
		{
			if (view is CardView) {
				view.SingleTapped += OnTrailItemTapped;
				eventLog.Register("gnf");
			}
		}

		void UnsubscribeTrailItem(HybridViewBase view)
		{
			if (view is CardView) {
				view.SingleTapped -= OnTrailItemTapped;
				eventLog.Unregister("gnf");
			}
		}

		/// <summary>
		/// Moves up a level. On a LinkMenu or ConfirmMenu level the host is closed instead. With a
		/// parent, the parent's children are shown. A level-1 node without a parent returns to
		/// HomeRoot; otherwise nothing happens.
		/// </summary>
		async void OnRootTapped(Object sender, EventArgs args)
		{
			if (CurrentItem != null) {
				if (CurrentItem.Mode == ItemMode.Action
					&& (CurrentItem.Kind == OrderKind.LinkMenu || CurrentItem.Kind == OrderKind.ConfirmMenu)) {
					await host.CloseAsync();
				} else {
					MenuNode parent = CurrentItem.Parent;
					if (parent != null) {
						BuildItems(parent.Children, true);
					} else {
						if (CurrentItem.Level == 1) {
							BuildItems(Session.HomeRoot.Children, true);
						}
					}
				}
			}
		}

		void OnRootDoubleTapped(Object sender, EventArgs args)
		{
			ToggleSecondary();
		}

		void OnRootDragged(Object sender, DragEventArgs args)
		{
			host.MoveItem(args.Item, args.Position);
		}

		/// <summary>
		/// Disabled commands ignore taps. A node with children opens them as the new level, and a
		/// leaf is run by the host.
		/// </summary>
		async void OnItemTapped(Object sender, EventArgs args)
		{
			string id = (sender as HybridViewBase).Id;
			MenuNode item = itemsByKey[id];
			bool disabled = false;
			if (item.Data != null
				&& item.Data is CommandItem) {
				disabled = (item.Data as CommandItem).IsDisabled;
			}
			if (!disabled) {
				if (item.Children.Count > 0) {
					BuildItems(item.Children, true);
				} else {
					await host.ExecuteAsync(item);
				}
			}
		}

		/// <summary>
		/// Jumps straight to the tapped ancestor's level; an ancestor without children does
		/// nothing.
		/// </summary>
		void OnTrailItemTapped(Object sender, EventArgs args)
		{
			string id = (sender as HybridViewBase).Id;
			MenuNode item = trailByKey[id];
			if (item.Children.Count > 0) {
				BuildItems(item.Children, true);
			}
		}

		/// <summary>
		/// Touch scrolling on the pane is off while a slider is dragged; OnRangeDragEnded turns it
		/// back on.
		/// </summary>
		void OnRangeDragStarted(Object sender, EventArgs args)
		{
			PrimaryScroll.DisableTouch();
			string id = (sender as HybridViewBase).Id;
			MenuNode item = itemsByKey[id];
			(item.Data as StopOrderSpec).IsDragging = true;
			host.BeginEdit(item);
		}

		/// <summary>
		/// Values in progress go to the host with the final flag false; OnRangeDragEnded sends the
		/// last value with it true.
		/// </summary>
		void OnRangeValueChanged(Object sender, ModeEventArgs args)
		{
			string id = (sender as HybridViewBase).Id;
			MenuNode item = itemsByKey[id];
			RangeSlider range = sender as RangeSlider;
			host.UpdateValue(item, range.Value, false);
		}

		void OnRangeDragEnded(Object sender, EventArgs args)
		{
			PrimaryScroll.EnableTouch();
			string id = (sender as HybridViewBase).Id;
			MenuNode item = itemsByKey[id];
			RangeSlider range = sender as RangeSlider;
			host.UpdateValue(item, range.Value, true);
		}

		void OnSeriesDragStarted(Object sender, ChangedEventArgs args)
		{
			PrimaryScroll.DisableTouch();
		}

		/// <summary>
		/// The effect is rebuilt from the group's current state on each change and sent as not
		/// final; the drag end sends it as final.
		/// </summary>
		void OnSeriesValueChanged(Object sender, ChangedEventArgs args)
		{
			Effect effect = Utilities.BuildEffect(sender as ChartSeriesGroup);
			string id = (sender as HybridViewBase).Id;
			MenuNode item = itemsByKey[id];
			host.UpdateEffect(item, effect, args, false);
		}

		void OnSeriesDragEnded(Object sender, ChangedEventArgs args)
		{
			PrimaryScroll.EnableTouch();
			Effect effect = Utilities.BuildEffect(sender as ChartSeriesGroup);
			string id = (sender as HybridViewBase).Id;
			MenuNode item = itemsByKey[id];
			host.UpdateEffect(item, effect, args, true);
		}

		/// <summary>
		/// Sets the global effect's easing from the group's inversion, Reversed when inverted;
		/// modes other than Primary and Secondary are ignored.
		/// </summary>
		void OnSeriesCommitted(Object sender, ChangedEventArgs args)
		{
			Easing easing = (sender as ChartSeriesGroup).IsInverted
				? Easing.Reversed : Easing.Normal;
			switch (args.Mode) {
			case FlipMode.Primary:
				ContentLoaders.FirstEffect.Setup.Easing = easing;
				break;
			case FlipMode.Secondary:
				ContentLoaders.SecondEffect.Setup.Easing = easing;
				break;
			}
		}

		/// <summary>
		/// Only LabelRenderer settings respond. The renderer advances, then SyncFromItems runs with
		/// a queue built from it, so only views whose data is in that queue's pending set are
		/// refreshed.
		/// </summary>
		void OnSliderTapped(Object sender, EventArgs args)
		{
			SingleSlider slider = sender as SingleSlider;
			if (slider.Settings is LabelRenderer) {
				LabelRenderer renderer = slider.Settings as LabelRenderer;
				renderer.Advance();
				SyncFromItems(new DirtyQueue(renderer));
			}
		}
		#endregion

		#region IDisposable Support
		private bool disposed = false;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The guard makes repeat calls do nothing, and the finalizer path only sets the flag.
		/// Items are cleared while the panes still exist, since the panels and scroll panels are
		/// reached through them. Each pane's ItemValue is cleared before the pane is disposed, and
		/// the frames go last.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed) return;
			if (disposing) {
				UnsubscribeRoot();
				ClearPrimaryItems();
				ConsoleLogger.Release(eventLog.Dump());
				primaryFrame.RemoveChild(rootCard);
				primaryFrame.RemoveChild(PrimaryScroll);
				secondaryFrame.RemoveChild(SecondaryScroll);
				rootCard.Dispose();
				PrimaryPane.ItemValue = null;
				((IDisposable)PrimaryPane).Dispose();
				SecondaryPane.ItemValue = null;
				((IDisposable)SecondaryPane).Dispose();
				primaryFrame.Dispose();
				secondaryFrame.Dispose();
			}
			disposed = true;
		}

		~ChartOrderManager()
		{
			Dispose(false);
		}
		#endregion
	}
}
