/*
 * Builds the child views of scrolling linear panels and routes their tap, drag and value events
 * back to the element that owns each panel. ItemTools holds static helpers that hand wrapped items
 * to a container frame, find an item by kind, or call one method on every child of a panel.
 * DebugPanel, LivePanel and RemotePanel share one lifecycle: Attach creates a fresh EventLog and
 * sets the owner before any views are built and subscribed. Dispose then unsubscribes, writes the
 * log dump to the console, and disposes and removes the children one at a time. LivePanel also
 * applies batches of change records to its views, and RemotePanel keeps its cards in step with
 * ContentLoaders.Sources.
 */
using System;
using System.Collections.Generic;

namespace DalraVel
{
	public static class ItemTools
	{
		/// <summary>
		/// Works in two passes. Every element's Item is cast to PaneView before any view is added,
		/// so an element of the wrong type throws before the frame changes. Each view is then added
		/// to the frame and its Container is set to that frame.
		/// </summary>
		public static List<PaneView> CollectItems (List<ElementWrapper> elements, ContainerFrame frame)
		{
			List<PaneView> items;
			items = new List<PaneView> ();
			foreach (ElementWrapper element in elements) {
				items.Add ((PaneView)element.Item);
			}
			foreach (PaneView item in items) {
				frame.AddChild (item.View as ScrollPanel);
				item.Container = frame;
			}
			return items;
		}
		/// <summary>
		/// Linear search that returns the first item whose Kind matches. Returns null for an empty
		/// list or when nothing matches.
		/// </summary>
		public static PaneView FindItem (ItemKind2 kind, List<PaneView> items)
		{
			foreach (PaneView item in items) {
				if (item.Kind == kind) {
					return item;
				}
			}
			return null;
		}
		/// <summary>
		/// Passes the same effect and animate flag to OnAttach on every child, in the panel's child
		/// order.
		/// </summary>
		public static void ApplyStyle (LinearPanel panel, Effect effect, bool animate)
		{
			foreach (HybridViewBase cell in panel.Children) {
				cell.OnAttach (effect, animate);
			}
		}
		public static void ResetStyle (LinearPanel panel, Effect effect, bool animate)
		{
			foreach (HybridViewBase cell in panel.Children) {
				cell.OnDetach (effect, animate);
			}
		}
		public static void RefreshAll (LinearPanel panel)
		{
			foreach (HybridViewBase cell in panel.Children) {
				cell.OnResize ();
			}
		}
		public static void RebuildAll (LinearPanel panel)
		{
			foreach (HybridViewBase cell in panel.Children) {
				cell.Refresh ();
			}
		}
		/// <summary>
		/// Only CardView children get LayoutDescription; any other child is skipped.
		/// </summary>
		public static void StartAll (LinearPanel panel)
		{
			foreach (HybridViewBase cell in panel.Children) {
				if (cell is CardView) {
					(cell as CardView).LayoutDescription ();
				}
			}
		}
		public static void StopAll (LinearPanel panel)
		{
			foreach (HybridViewBase cell in panel.Children) {
				if (cell is CardView) {
					(cell as CardView).UpdateRankBadge ();
				}
			}
		}
	}
	/// <summary>
	/// Lists one card per entry of the host's Debug entries and reports taps back to the host as
	/// entry ids.
	/// </summary>
	public class DebugPanel: PanelBase, IPanel, IDataItem, IDisposable
	{
		/// <summary>
		/// Gets one Register per handler attached and one Unregister per handler removed; its dump
		/// is logged when the panel is disposed.
		/// </summary>
		private EventLog eventLog;
		private bool disposed;
		/// <summary>
		/// Uses an as-cast, so this is null when the owner is not a LineElement.
		/// </summary>
		private LineElement Host {
			get {
				return Owner as LineElement;
			}
		}
		private LinearPanel Panel {
			get {
				return ContentView as LinearPanel;
			}
		}
		/// <summary>
		/// The log must exist before CreateItems, because SubscribeAll registers into it. The owner
		/// must be set first, because CreateItems reads Host.Debug.Entries.
		/// </summary>
		public void Attach (LineElement host)
		{
			eventLog = new EventLog ();
			SetOwner (host);
			CreateItems ();
		}
		public void SetVisibility (NodeState state)
		{
			foreach (HybridViewBase cell in Panel.Children) {
				if (cell is CardView) {
					(cell as CardView).State = state;
				}
			}
			Invalidate ();
		}
		private void CreateItems ()
		{
			// One state for the whole pass: Normal when ContentLoaders reports a connection,
			// otherwise Dimmed.
			NodeState state = (ContentLoaders.IsConnected) ? NodeState.Normal : NodeState.Dimmed;
			foreach (SceneDescription entry in Host.Debug.Entries) {
				// Each entry is cast to DebugItem, so an entry of another type throws here.
				CardView card = new CardView (((DebugItem)entry).Title, null, false, false, state, false, HandleStyle.None, HandleKind.Standard, false, false, ((ElementWrapper)Host).Context);
				card.BuildLayers ();
				card.DebugName = "dbg:" + ((DebugItem)entry).Title;
				// Tooltip holds the entry id; OnItemTapped reads it back to tell the host which
				// entry was tapped.
				card.Tooltip = ((DebugItem)entry).Id;
				Panel.AddChild (card);
			}
			Invalidate ();
			// SubscribeAll walks every child, so it runs once after the loop and attaches one
			// handler per card.
			SubscribeAll ();
		}
		private void SubscribeAll ()
		{
			// Every child must be a CardView; any other child stops subscription with an
			// exception.
			foreach (HybridViewBase cell in Panel.Children) {
				if (cell is CardView) {
					(cell as CardView).SingleTapped += new EventHandler<EventArgs> (OnItemTapped);
					eventLog.Register ("frrp");
				} else {
					throw new Exception ("bmrp gqh.mllp-rhln!");
				}
			}
		}
		private void UnsubscribeAll ()
		{
			// Removing a newly built delegate works because C# delegate equality compares target
			// and method, so it matches the one added in SubscribeAll.
			foreach (HybridViewBase cell in Panel.Children) {
				if (cell is CardView) {
					(cell as CardView).SingleTapped -= new EventHandler<EventArgs> (OnItemTapped);
					eventLog.Unregister ("frrp");
				} else {
					throw new Exception ("bmrp gqh.mllp-rhln!");
				}
			}
		}
		private void OnItemTapped (object sender, EventArgs e)
		{
			Host.ShowEntry ((sender as HybridViewBase).Tooltip);
		}
		/// <summary>
		/// The disposed flag makes a second call a no-op. Children are taken from index 0 until
		/// none remain, so the list is never changed inside a foreach. A child that is not a card
		/// is logged as an error but still removed.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposed) {
				return;
			}
			if (disposing) {
				// Runs before any child is removed, because UnsubscribeAll finds its targets by
				// walking Panel.Children.
				UnsubscribeAll ();
				ConsoleLogger.Log (eventLog.Dump ());
				while (Panel.Children.Count > 0) {
					HybridViewBase cell = Panel.Children [0];
					if (cell is CardView) {
						(cell as CardView).Dispose ();
					} else {
						ConsoleLogger.Error ("bmrp gqh.mllp-rhln!");
					}
					Panel.RemoveChildAt (0);
				}
			}
			disposed = true;
			base.Dispose (disposing);
		}
	}
	/// <summary>
	/// Creates one view per control record of the host, picking a card, chart, slider or dial by
	/// the record's Kind. User input goes to the host, and host-side changes come back through
	/// ApplyChanges.
	/// </summary>
	public class LivePanel: PanelBase, IItemsPanel, IDataItem, IDisposable
	{
		private EventLog eventLog;
		private bool disposed;
		private ImageWrapper Host {
			get {
				return Owner as ImageWrapper;
			}
		}
		private LinearPanel Panel {
			get {
				return ContentView as LinearPanel;
			}
		}
		public void Attach (ImageWrapper host)
		{
			eventLog = new EventLog ();
			SetOwner (host);
			CreateItems ();
		}
		/// <summary>
		/// Each record is matched to a view through FindView by its Id. Only the parts whose flags
		/// are set are applied, and each flag is cleared once applied. Records are shared objects
		/// from Host.Controls, so clearing a flag means the same record passed again will not
		/// reapply that part. Records with no matching view are skipped.
		/// </summary>
		public void ApplyChanges (ChangeBatch<ChangeRecord> changes)
		{
			foreach (ChangeRecord change in changes.Items) {
				HybridViewBase view = FindView (change.Id);
				if (view != null) {
					if (change.OrderChanged) {
						Panel.MoveChild (view, change.Index);
						change.OrderChanged = false;
					}
					if (view is CardView) {
						CardView card = view as CardView;
						if (change.StateChanged || change.TitleChanged) {
							// The third argument is the inverse of IsEnabled, so an enabled
							// control passes false.
							card.ApplyState (change.StateChanged, change.IsChecked, !change.IsEnabled, change.TitleChanged, change.Title);
							change.StateChanged = false;
							change.TitleChanged = false;
						}
						if (change.StyleChanged) {
							card.SetTopBadge (change.Style);
							change.StyleChanged = false;
						}
					} else if (view is ScaledChartView) {
						(view as ScaledChartView).UpdateViewport ();
					} else if (view is RangeSlider) {
						// The target value is read from the record viewed as ValueBindingNode. The
						// slider is written and laid out again only when the value differs.
						if ((view as RangeSlider).Value != (change as ValueBindingNode).Value) {
							(view as RangeSlider).Value = (change as ValueBindingNode).Value;
							(view as RangeSlider).UpdateLayout ();
						}
					} else if (view is ChartSeriesGroup) {
						// The shared effect is chosen by the record's change kind. Any other kind
						// leaves the dial's setup and values untouched.
						bool known = true;
						Effect effect = null;
						if (change.Change == ChangeKind.FirstEffect) {
							effect = ContentLoaders.FirstEffect;
						} else if (change.Change == ChangeKind.SecondEffect) {
							effect = ContentLoaders.SecondEffect;
						} else {
							known = false;
						}
						if (known) {
							(view as ChartSeriesGroup).ApplySetup (effect.Setup);
							(view as ChartSeriesGroup).SetHandleValue (effect.Angle);
							(view as ChartSeriesGroup).SetFrameValue (effect.Value);
						}
					}
					// The display state is applied to every matched view, whatever its type.
					view.State = change.DisplayState;
				}
			}
			// One Invalidate covers the whole batch instead of one per record.
			Invalidate ();
		}
		/// <summary>
		/// The base update runs first, then each child is reset by its type. Chart views and
		/// unrecognised types are left as they are.
		/// </summary>
		public override void UpdateItems ()
		{
			base.UpdateItems ();
			foreach (HybridViewBase cell in Panel.Children) {
				if (cell is CardView) {
					(cell as CardView).ResetIcon ();
				} else if (!(cell is ScaledChartView)) {
					if (cell is ChartSeriesGroup) {
						(cell as ChartSeriesGroup).ResetColors ();
					} else if (cell is RangeSlider) {
						(cell as RangeSlider).ResetToDefaults ();
					}
				}
			}
		}
		/// <summary>
		/// Cards get tap and long-press handlers, sliders get six handlers and dials get seven.
		/// Chart views get none. Each handler is paired with a Register under its own key, and any
		/// other child type throws.
		/// </summary>
		private void SubscribeAll ()
		{
			foreach (HybridViewBase cell in Panel.Children) {
				if (cell is CardView) {
					(cell as CardView).SingleTapped += new EventHandler<EventArgs> (OnButtonTapped);
					eventLog.Register ("hfnn");
					(cell as CardView).LongPressed += new EventHandler<EventArgs> (OnButtonHeld);
					eventLog.Register ("gfnn");
				} else if (!(cell is ScaledChartView)) {
					if (cell is RangeSlider) {
						(cell as RangeSlider).ValueChanged += new EventHandler<ModeEventArgs> (OnSliderValueChanged);
						RangeSlider slider = cell as RangeSlider;
						eventLog.Register ("lgbn");
						slider.DragStarted += new EventHandler<EventArgs> (OnSliderDragStarted);
						eventLog.Register ("blbn");
						slider.DragEnded += new EventHandler<EventArgs> (OnSliderDragEnded);
						eventLog.Register ("clbn");
						slider.Clicked += new EventHandler<EventArgs> (OnSliderClicked);
						eventLog.Register ("mgbn");
						slider.Entered += new EventHandler<EventArgs> (OnSliderEntered);
						eventLog.Register ("pgbn");
						slider.Left += new EventHandler<EventArgs> (OnSliderLeft);
						eventLog.Register ("ngbn");
					} else if (cell is ChartSeriesGroup) {
						(cell as ChartSeriesGroup).ValueChanged += new EventHandler<ChangedEventArgs> (OnDialValueChanged);
						ChartSeriesGroup dial = cell as ChartSeriesGroup;
						eventLog.Register ("rdc");
						dial.DragStarted += new EventHandler<ChangedEventArgs> (OnDialDragStarted);
						eventLog.Register ("gdc");
						dial.DragEnded += new EventHandler<ChangedEventArgs> (OnDialDragEnded);
						eventLog.Register ("ldc");
						dial.Committed += new EventHandler<ChangedEventArgs> (OnDialCommitted);
						eventLog.Register ("hdc");
						dial.PressStarted += new EventHandler<ChangedEventArgs> (OnDialPressStarted);
						eventLog.Register ("cdc");
						dial.PressEnded += new EventHandler<ChangedEventArgs> (OnDialPressEnded);
						eventLog.Register ("fdc");
						dial.HoverChanged += new EventHandler<ChangedEventArgs> (OnDialHoverChanged);
						eventLog.Register ("ddc");
					} else {
						throw new Exception ("hbnn.rrpm-rhln!");
					}
				}
			}
		}
		/// <summary>
		/// Mirrors SubscribeAll type by type and event by event, so every Register made there has a
		/// matching Unregister here.
		/// </summary>
		private void UnsubscribeAll ()
		{
			foreach (HybridViewBase cell in Panel.Children) {
				if (cell is CardView) {
					(cell as CardView).SingleTapped -= new EventHandler<EventArgs> (OnButtonTapped);
					CardView card = cell as CardView;
					eventLog.Unregister ("hfnn");
					card.LongPressed -= new EventHandler<EventArgs> (OnButtonHeld);
					eventLog.Unregister ("gfnn");
				} else if (!(cell is ScaledChartView)) {
					if (cell is RangeSlider) {
						(cell as RangeSlider).ValueChanged -= new EventHandler<ModeEventArgs> (OnSliderValueChanged);
						RangeSlider slider = cell as RangeSlider;
						eventLog.Unregister ("lgbn");
						slider.DragStarted -= new EventHandler<EventArgs> (OnSliderDragStarted);
						eventLog.Unregister ("blbn");
						slider.DragEnded -= new EventHandler<EventArgs> (OnSliderDragEnded);
						eventLog.Unregister ("clbn");
						slider.Clicked -= new EventHandler<EventArgs> (OnSliderClicked);
						eventLog.Unregister ("mgbn");
						slider.Entered -= new EventHandler<EventArgs> (OnSliderEntered);
						eventLog.Unregister ("pgbn");
						slider.Left -= new EventHandler<EventArgs> (OnSliderLeft);
						eventLog.Unregister ("ngbn");
					} else if (cell is ChartSeriesGroup) {
						(cell as ChartSeriesGroup).ValueChanged -= new EventHandler<ChangedEventArgs> (OnDialValueChanged);
						ChartSeriesGroup dial = cell as ChartSeriesGroup;
						eventLog.Unregister ("rdc");
						dial.DragStarted -= new EventHandler<ChangedEventArgs> (OnDialDragStarted);
						eventLog.Unregister ("gdc");
						dial.DragEnded -= new EventHandler<ChangedEventArgs> (OnDialDragEnded);
						eventLog.Unregister ("ldc");
						dial.Committed -= new EventHandler<ChangedEventArgs> (OnDialCommitted);
						eventLog.Unregister ("hdc");
						dial.PressStarted -= new EventHandler<ChangedEventArgs> (OnDialPressStarted);
						eventLog.Unregister ("cdc");
						dial.PressEnded -= new EventHandler<ChangedEventArgs> (OnDialPressEnded);
						eventLog.Unregister ("fdc");
						dial.HoverChanged -= new EventHandler<ChangedEventArgs> (OnDialHoverChanged);
						eventLog.Unregister ("ddc");
					} else {
						throw new Exception ("hbnn.mllp-rhln!");
					}
				}
			}
		}
		/// <summary>
		/// The card's Tooltip holds the control id set in CreateItems. The handler is async void,
		/// so its exceptions are not caught by the event raiser.
		/// </summary>
		private async void OnButtonTapped (object sender, EventArgs e)
		{
			await Host.ActivateAsync ((sender as HybridViewBase).Tooltip);
		}
		private async void OnButtonHeld (object sender, EventArgs e)
		{
			await Host.HoldAsync ((sender as HybridViewBase).Tooltip);
		}
		/// <summary>
		/// Scrolling is turned off while a slider is dragged, so the drag moves the slider and not
		/// the panel. OnSliderDragEnded turns it back on.
		/// </summary>
		private void OnSliderDragStarted (object sender, EventArgs e)
		{
			(View as ScrollPanel).DisableTouch ();
		}
		/// <summary>
		/// Dispatches on the Mode set in CreateItems. Amount and Rate are sent with false while the
		/// value is still moving. Level and Offset have only this call.
		/// </summary>
		private void OnSliderValueChanged (object sender, ModeEventArgs e)
		{
			RangeSlider slider = sender as RangeSlider;
			if (((IDirtyState)slider.Settings).Mode == FlipMode.Level) {
				Host.SetLevel (slider.Value);
			} else if (((IDirtyState)slider.Settings).Mode == FlipMode.Amount) {
				Host.SetAmount (slider.Value, false);
			} else if (((IDirtyState)slider.Settings).Mode == FlipMode.Rate) {
				Host.SetRate (slider.Value, false);
			} else if (((IDirtyState)slider.Settings).Mode == FlipMode.Offset) {
				Host.SetOffset (slider.Value);
			}
		}
		/// <summary>
		/// Sends the final Amount or Rate value with true once the drag ends. Level and Offset are
		/// not sent again here.
		/// </summary>
		private void OnSliderDragEnded (object sender, EventArgs e)
		{
			(View as ScrollPanel).EnableTouch ();
			RangeSlider slider = sender as RangeSlider;
			if (((IDirtyState)slider.Settings).Mode == FlipMode.Amount) {
				Host.SetAmount (slider.Value, true);
			} else if (((IDirtyState)slider.Settings).Mode == FlipMode.Rate) {
				Host.SetRate (slider.Value, true);
			}
		}
		private void OnSliderClicked (object sender, EventArgs e)
		{
		}
		private void OnSliderEntered (object sender, EventArgs e)
		{
		}
		private void OnSliderLeft (object sender, EventArgs e)
		{
		}
		private void OnDialDragStarted (object sender, ChangedEventArgs e)
		{
			(View as ScrollPanel).DisableTouch ();
		}
		/// <summary>
		/// Builds an Effect from the dial's current state. The event's Mode picks which host effect
		/// to update, with false because the value is still moving.
		/// </summary>
		private void OnDialValueChanged (object sender, ChangedEventArgs e)
		{
			Effect effect = Utilities.BuildEffect (sender as ChartSeriesGroup);
			if (e.Mode == FlipMode.FirstEffect) {
				Host.ApplyFirstEffect (effect, false);
			} else if (e.Mode == FlipMode.SecondEffect) {
				Host.ApplySecondEffect (effect, false);
			}
		}
		private void OnDialDragEnded (object sender, ChangedEventArgs e)
		{
			(View as ScrollPanel).EnableTouch ();
			Effect effect = Utilities.BuildEffect (sender as ChartSeriesGroup);
			if (e.Mode == FlipMode.FirstEffect) {
				Host.ApplyFirstEffect (effect, true);
			} else if (e.Mode == FlipMode.SecondEffect) {
				Host.ApplySecondEffect (effect, true);
			}
		}
		/// <summary>
		/// The dial's IsInverted flag becomes On or Off in the shared effect setup. The matching
		/// control record is then sent through ApplyChanges as a one-item batch, so the dial is
		/// reloaded from that updated effect. When Mode is neither effect, or no record matches,
		/// nothing is reapplied.
		/// </summary>
		private void OnDialCommitted (object sender, ChangedEventArgs e)
		{
			ButtonState state = (sender as ChartSeriesGroup).IsInverted ? ButtonState.On : ButtonState.Off;
			ChangeRecord change = null;
			if (e.Mode == FlipMode.FirstEffect) {
				ContentLoaders.FirstEffect.Setup.State = state;
				change = Host.Controls.Items.Find (item => item.Change == ChangeKind.FirstEffect);
			} else if (e.Mode == FlipMode.SecondEffect) {
				ContentLoaders.SecondEffect.Setup.State = state;
				change = Host.Controls.Items.Find (item => item.Change == ChangeKind.SecondEffect);
			}
			if (change != null) {
				ChangeBatch<ChangeRecord> batch = new ChangeBatch<ChangeRecord> ();
				batch.Add (change);
				ApplyChanges (batch);
			}
		}
		private void OnDialPressStarted (object sender, ChangedEventArgs e)
		{
		}
		private void OnDialPressEnded (object sender, ChangedEventArgs e)
		{
		}
		private void OnDialHoverChanged (object sender, ChangedEventArgs e)
		{
		}
		/// <summary>
		/// Builds one view per control record in record order and adds it to the panel.
		/// Subscription happens only after every view exists.
		/// </summary>
		private void CreateItems ()
		{
			foreach (ChangeRecord control in Host.Controls.Items) {
				HybridViewBase view = null;
				if (control.Kind == NodeKind.Button) {
					view = new CardView (control.Title, null, !control.IsEnabled, control.IsChecked, control.DisplayState, false, control.Style, HandleKind.Standard, false, false, ((ElementWrapper)Host).Context);
					(view as CardView).isFlipped = control.Flipped;
					(view as CardView).BuildLayers ();
					view.DebugName = "hcnn-bnd:" + control.Title;
					view.Tooltip = control.Id;
				} else if (control.Kind == NodeKind.Chart) {
					view = new ScaledChartView (control, ((ElementWrapper)Host).Context);
					(view as ScaledChartView).Initialize ();
					view.DebugName = "hcnn-fmrp:" + control.Change.ToString ();
				} else if (control.Kind == NodeKind.Amount || control.Kind == NodeKind.Level || control.Kind == NodeKind.Rate || control.Kind == NodeKind.Offset) {
					// Slider ranges by kind: Amount runs from ContentLoaders.AmountMinimum to
					// AmountMaximum and starts at 64. Level runs from 0 to 2 and starts at
					// ContentLoaders.DefaultLevel. Rate runs from 0 to 1 and starts at 0. Offset
					// runs from 0 to 1 and starts at 1. Each starts Dimmed with snapping off.
					SeriesOptions options = new SeriesOptions ();
					(options as IDirtyState).Kind = ItemKind2.Control;
					(options as IDirtyState).State = NodeState.Dimmed;
					(options as IDirtyState).Flags = Flag.None;
					(options as IDirtyState).Mode = control.Kind == NodeKind.Amount ? FlipMode.Amount : control.Kind == NodeKind.Level ? FlipMode.Level : control.Kind == NodeKind.Rate ? FlipMode.Rate : FlipMode.Offset;
					(options as ArcOptions).Minimum = control.Kind == NodeKind.Amount ? ContentLoaders.AmountMinimum : 0;
					(options as ArcOptions).Maximum = control.Kind == NodeKind.Amount ? ContentLoaders.AmountMaximum : control.Kind == NodeKind.Level ? 2 : 1;
					(options as ArcOptions).Start = control.Kind == NodeKind.Amount ? 64d : control.Kind == NodeKind.Level ? ContentLoaders.DefaultLevel : control.Kind == NodeKind.Rate ? 0 : 1;
					(options as IDirtyState).IsInteractive = true;
					(options as ArcOptions).Snap = false;
					SeriesOptions settings = options;
					// The record keeps the same options instance that is handed to the slider.
					control.Options = settings;
					view = new RangeSlider (settings, ((ElementWrapper)Host).Context);
					(view as RangeSlider).InitializeParts ();
					view.DebugName = string.Format ("hcnn-flbn{0}", control.Kind);
					view.Tooltip = control.Id;
				} else if (control.Kind == NodeKind.Effect) {
					// The dial model is radial and runs from 0 to 1. Its Mode is FirstEffect only
					// for a FirstEffect record; any other change kind gets SecondEffect.
					ActionNode model;
					model = new ActionNode ();
					(model as IDirtyState).Orientation = InputEvent.Radial;
					(model as IDirtyState).Kind = ItemKind2.Control;
					(model as IDirtyState).Flags = Flag.None;
					(model as IDirtyState).State = control.DisplayState;
					(model as ModelData).Anchor = AnchorKind.Center;
					(model as ModelData).HandleState = NodeState.Normal;
					(model as ModelData).Minimum = 0.0;
					(model as ModelData).Maximum = 1.0;
					(model as IDirtyState).IsInteractive = true;
					(model as IDirtyState).Mode = control.Change == ChangeKind.FirstEffect ? FlipMode.FirstEffect : FlipMode.SecondEffect;
					view = new ChartSeriesGroup (model, ((ElementWrapper)Host).Context);
					(view as ChartSeriesGroup).BuildSeries ();
					view.DebugName = "hcnn-pcc";
					view.Tooltip = control.Id;
				}
				Panel.AddChild (view);
			}
			Invalidate ();
			SubscribeAll ();
		}
		/// <summary>
		/// Tooltip is the id key: this returns the first child whose Tooltip equals id, or null if
		/// none does.
		/// </summary>
		private HybridViewBase FindView (string id)
		{
			HybridViewBase found = null;
			foreach (HybridViewBase view in Panel.Children) {
				if (view.Tooltip == id) {
					found = view;
					break;
				}
			}
			return found;
		}
		/// <summary>
		/// Follows the same teardown as DebugPanel. Each known view type is disposed through its
		/// own type; an unknown child is logged as an error but still removed.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposed) {
				return;
			}
			if (disposing) {
				UnsubscribeAll ();
				ConsoleLogger.Log (eventLog.Dump ());
				while (Panel.Children.Count > 0) {
					HybridViewBase cell = Panel.Children [0];
					if (cell is CardView) {
						(cell as CardView).Dispose ();
					} else if (cell is ScaledChartView) {
						(cell as ScaledChartView).Dispose ();
					} else if (cell is RangeSlider) {
						(cell as RangeSlider).Dispose ();
					} else if (cell is ChartSeriesGroup) {
						(cell as ChartSeriesGroup).Dispose ();
					} else {
						ConsoleLogger.Error ("dcrp.mllp-rhln!");
					}
					Panel.RemoveChildAt (0);
				}
			}
			disposed = true;
			base.Dispose (disposing);
		}
	}
	/// <summary>
	/// Lists one card per entry in ContentLoaders.Sources. Cards are rebuilt in full by Reload or
	/// patched in place by SyncWithSource.
	/// </summary>
	public class RemotePanel: PanelBase, IRemotePanel, IDataItem, IDisposable
	{
		private EventLog eventLog;
		/// <summary>
		/// Tooltip of the card built for the source marked IsMain. If more than one source is main,
		/// the last card created wins.
		/// </summary>
		private string mainItemId;
		private bool disposed;
		private TextWrapper Host {
			get {
				return Owner as TextWrapper;
			}
		}
		private LinearPanel Panel {
			get {
				return ContentView as LinearPanel;
			}
		}
		public void Attach (TextWrapper host)
		{
			eventLog = new EventLog ();
			SetOwner (host);
			// Reload empties the panel first, then rebuilds it from the sources.
			Reload ();
		}
		/// <summary>
		/// While disconnected, the panel is left empty after clearing.
		/// </summary>
		public void Reload ()
		{
			ClearItems ();
			if (ContentLoaders.IsConnected) {
				foreach (SourceItem source in ContentLoaders.Sources.Items) {
					Panel.AddChild (CreateCard (source));
				}
				UpdateLastItem ();
			}
			Invalidate ();
		}
		/// <summary>
		/// Makes two passes. The first removes cards whose id no longer exists in Sources; index--
		/// keeps the next child from being skipped after a removal. The second inserts missing
		/// sources at their source index and refreshes only the title of existing cards. Example:
		/// cards [A,B,C] with sources [A,C,D] become [A,C] after the first pass, then [A,C,D] when
		/// D is inserted at index 2.
		/// </summary>
		public void SyncWithSource ()
		{
			for (int index = 0; index < Panel.Children.Count; index++) {
				// Assumes every child is a CardView.
				CardView card = Panel.Children [index] as CardView;
				if (ContentLoaders.Sources.Get (card.Tooltip) == null) {
					Unsubscribe (card);
					Panel.RemoveChild (card);
					card.Dispose ();
					index--;
				}
			}
			for (int index = 0; index < ContentLoaders.Sources.Items.Count; index++) {
				SourceItem source = ContentLoaders.Sources.Items [index];
				HybridViewBase view = Panel.Children.Find (child => child.Tooltip == source.Id);
				if (view == null) {
					Panel.InsertChildAt (index, CreateCard (source));
				} else {
					(view as CardView).ApplyState (false, false, false, true, source.Title);
				}
			}
			Invalidate ();
		}
		/// <summary>
		/// Each card is unsubscribed before it is removed and disposed.
		/// </summary>
		public void ClearItems ()
		{
			while (Panel.Children.Count > 0) {
				HybridViewBase cell = Panel.Children [0];
				Unsubscribe (cell);
				Panel.RemoveChildAt (0);
				(cell as CardView).Dispose ();
			}
			Invalidate ();
		}
		/// <summary>
		/// Sets the count text on every card whose id matches, then runs the dimming rule again.
		/// </summary>
		public void SetItemLabel (string id, int count)
		{
			if (Panel != null && Panel.Children != null) {
				for (int index = 0; index < Panel.Children.Count; index++) {
					CardView card = Panel.Children [index] as CardView;
					if (card != null && card.Tooltip == id) {
						card.LabelText = count.ToString ();
					}
				}
				UpdateLastItem ();
			}
		}
		public void SetVisibility (NodeState state)
		{
			foreach (HybridViewBase cell in Panel.Children) {
				if (cell is CardView) {
					(cell as CardView).State = state;
				}
			}
			Invalidate ();
		}
		/// <summary>
		/// Cards made by Reload and by SyncWithSource both get their handlers here. A non-main card
		/// is marked Inactive and its badge redrawn; the main card's id is recorded instead.
		/// </summary>
		private CardView CreateCard (SourceItem source)
		{
			CardView card = new CardView (source.Title, source.Counter.ToString (), !source.IsEnabled, false, NodeState.Normal, false, HandleStyle.None, HandleKind.Standard, false, false, ((ElementWrapper)Host).Context);
			card.BuildLayers ();
			card.DebugName = "dcnm";
			card.Tooltip = source.Id;
			// Runs after Tooltip is set, because Subscribe looks the source up by that id.
			Subscribe (card);
			if (!source.IsMain) {
				card.rank = ItemState.Inactive;
				card.UpdateRankBadge ();
			} else {
				mainItemId = card.Tooltip;
			}
			return card;
		}
		/// <summary>
		/// Needs at least two cards. While Sources.HasMore is set, the last card is dimmed, and
		/// with exactly two cards the first is dimmed too. Otherwise the last card is Normal and a
		/// dimmed first card is restored. Example: two cards with HasMore set are both Dimmed; once
		/// HasMore clears, both return to Normal.
		/// </summary>
		private void UpdateLastItem ()
		{
			if (Panel != null && Panel.Children != null && Panel.Children.Count > 1) {
				HybridViewBase last = Panel.Children [Panel.Children.Count - 1];
				if (ContentLoaders.Sources.HasMore) {
					last.State = NodeState.Dimmed;
					if (Panel.Children.Count == 2) {
						Panel.Children [0].State = NodeState.Dimmed;
					}
				} else {
					last.State = NodeState.Normal;
					if (Panel.Children [0].State == NodeState.Dimmed) {
						Panel.Children [0].State = NodeState.Normal;
					}
				}
				Invalidate ();
			}
		}
		private void UnsubscribeAll ()
		{
			foreach (HybridViewBase cell in Panel.Children) {
				Unsubscribe (cell);
			}
		}
		/// <summary>
		/// The main card gets only a tap handler. Every other card gets tap and long-press
		/// handlers.
		/// </summary>
		private void Subscribe (HybridViewBase cell)
		{
			if (ContentLoaders.Sources.Get (cell.Tooltip).IsMain) {
				cell.SingleTapped += new EventHandler<EventArgs> (OnMainTapped);
				eventLog.Register ("bnln");
			} else {
				cell.SingleTapped += new EventHandler<EventArgs> (OnItemTapped);
				eventLog.Register ("rcnm");
				cell.LongPressed += new EventHandler<EventArgs> (OnItemLongTapped);
				eventLog.Register ("ccnm");
			}
		}
		/// <summary>
		/// Chooses handlers by comparing with mainItemId instead of asking Sources. This still
		/// works for a card whose source has already been removed, as in SyncWithSource.
		/// </summary>
		private void Unsubscribe (HybridViewBase cell)
		{
			if ((cell as CardView).Tooltip == mainItemId) {
				cell.SingleTapped -= new EventHandler<EventArgs> (OnMainTapped);
				eventLog.Unregister ("bnln");
			} else {
				cell.SingleTapped -= new EventHandler<EventArgs> (OnItemTapped);
				eventLog.Unregister ("rcnm");
				cell.LongPressed -= new EventHandler<EventArgs> (OnItemLongTapped);
				eventLog.Unregister ("ccnm");
			}
		}
		/// <summary>
		/// The dimming rule is applied again after the host call completes.
		/// </summary>
		private async void OnMainTapped (object sender, EventArgs e)
		{
			await Host.OpenMainAsync ();
			UpdateLastItem ();
		}
		/// <summary>
		/// The card stays selected while the host handles the selection, and is deselected after
		/// the await.
		/// </summary>
		private async void OnItemTapped (object sender, EventArgs e)
		{
			(sender as CardView).Select ();
			await Host.SelectAsync ((sender as HybridViewBase).Tooltip);
			(sender as CardView).Deselect ();
		}
		/// <summary>
		/// Removal is attempted only when Sources allows it; the dimming rule is applied again
		/// afterwards.
		/// </summary>
		private async void OnItemLongTapped (object sender, EventArgs e)
		{
			string id = (sender as HybridViewBase).Tooltip;
			if (ContentLoaders.Sources.CanRemove (id)) {
				await Host.RemoveAsync (id);
				UpdateLastItem ();
			}
		}
		/// <summary>
		/// Each card is removed from the panel before it is disposed.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposed) {
				return;
			}
			if (disposing) {
				UnsubscribeAll ();
				ConsoleLogger.Log (eventLog.Dump ());
				while (Panel.Children.Count > 0) {
					HybridViewBase cell = Panel.Children [0];
					Panel.RemoveChildAt (0);
					(cell as CardView).Dispose ();
				}
			}
			disposed = true;
			base.Dispose (disposing);
		}
	}
}
