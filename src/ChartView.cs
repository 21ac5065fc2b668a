/*
 * Hosts a vertical stack of TimelineClipView children inside a buffer view, with a tinted overlay
 * and six handles drawn above it, and lays them out in one of two modes. In Single mode one clip
 * view shows the selected node, and either the buffer or the whole view is sized to the content
 * and aligned inside Options.Frame. In List mode the view takes the frame bounds, and
 * FillAroundSelection keeps a run of consecutive nodes around an anchor, trimming or adding views
 * until the buffer height is covered. Initialize must run after construction and before any other
 * call, because it creates the buffer, overlay and handles that every other method uses. Gestures
 * on the overlay and handles, and Changed on added clips, are re-raised as this view's public
 * events. Each subscription is recorded in an event log that Dispose writes to the console.
 */
using System ;
using System . Collections . Generic ;

using Android . App ;
using Android . Content ;
using Android . Graphics ;
using Android . OS ;
using Android . Views ;
using Android . Widget ;

namespace DalraVel {
	public class ChartView : ContainerFrame , IChartView {
		/// <summary>
		/// Gets one Register key per event subscription and one Unregister key per removal; Dispose
		/// dumps it.
		/// </summary>
		private EventLog eventLog ;

		/// <summary>
		/// Kept as an untyped object and passed on to every child view and handle this class
		/// constructs.
		/// </summary>
		private object context ;

		/// <summary>
		/// Becomes the Tooltip of this view, its overlay and its handles, and the label of the
		/// element collection.
		/// </summary>
		private string viewName ;

		/// <summary>
		/// A clone of the current selection. While null, FillAroundSelection returns without
		/// changing anything.
		/// </summary>
		private NodeInfo selectedNode ;

		/// <summary>
		/// The ordered clip views. BufferEntry is the child view that displays them, and in List
		/// mode it is cast to a ScrollPanel.
		/// </summary>
		private ElementCollection elements ;

		/// <summary>
		/// Created in Initialize; PositionHandles and UpdateHandle skip their work while this is
		/// still null.
		/// </summary>
		private List < CardView > handles ;

		private ContainerFrame overlay ;

		/// <summary>
		/// Guards Attach/DetachScrollHandlers so that the three scroll events are never subscribed
		/// twice or removed twice.
		/// </summary>
		private bool scrollHandlersAttached ;

		public ViewOptions Options ;

		public NodeSource Nodes ;

		public LayoutMode Mode ;

		public ViewState State ;

		/// <summary>
		/// Shared by the overlay and all handles through ApplyHandleStates: Hidden when
		/// Options.ShowHandles is false, Visible otherwise.
		/// </summary>
		private NodeState HandleState {
			get {
				if (!Options.ShowHandles) {
					return NodeState.Hidden;
				} else {
					return NodeState.Visible;
				}
			}
		}

		public event EventHandler<System.EventArgs> Refreshed;

		public event EventHandler<PointerEventArgs> PointerPressed;

		public event EventHandler<DragEventArgs> PointerReleased;

		public event EventHandler<EventArgs> Selected;

		public event EventHandler<EventArgs> Moved;

		public event EventHandler<PointerEventArgs> Dragged;

		public event EventHandler<DragEventArgs> DragEnded;

		public event EventHandler<EventArgs> Rearranged;

		public event EventHandler<EventArgs> Closed;

		/// <summary>
		/// Text before the first ':' of Tooltip; if Tooltip has no ':', the whole string is
		/// returned.
		/// </summary>
		public string NamePrefix {
			get {
				return Tooltip.Split(new char[] { ':' })[0];
			}
		}

		/// <summary>
		/// Only stores its arguments. Initialize builds the child views, so it must be called next.
		/// </summary>
		public ChartView(string name, object context) : base(context) {
			eventLog = new EventLog();
			this.context = context;
			viewName = name;
		}

		/// <summary>
		/// Creates the children in this order: the buffer, the overlay, then the handles. Explicit
		/// Z indexes are set afterwards, and handle gestures are wired last, once every handle
		/// exists.
		/// </summary>
		public void Initialize() {
			// Set before CreateHandle runs, because each new handle copies this view's Tooltip.
			Tooltip = viewName;
			ClipToBounds = true;
			elements = new ElementCollection(context, this);
			elements.label = viewName;
			elements.BufferEntry.DebugName = viewName + "qfpn";
			AddChild(elements.BufferEntry);
			overlay = new ContainerFrame(context);
			overlay.DebugName = "nbp";
			overlay.Tooltip = viewName;
			overlay.Speed = 0.2;
			AddChild(overlay);
			handles = new List<CardView>();
			handles.Add(CreateHandle(HandlePosition.TopLeft));
			handles.Add(CreateHandle(HandlePosition.TopRight));
			handles.Add(CreateHandle(HandlePosition.MiddleLeft));
			handles.Add(CreateHandle(HandlePosition.MiddleRight));
			handles.Add(CreateHandle(HandlePosition.BottomLeft));
			handles.Add(CreateHandle(HandlePosition.BottomRight));
			foreach (CardView handle in handles) {
				AddChild(handle);
				handle.Tooltip = viewName;
			}
			// Z indexes are set explicitly so that drawing order does not depend on the order of
			// the AddChild calls.
			ApplyZOrder();
			AttachHandleEvents();
		}

		/// <summary>
		/// Full rebuild. Each update runs with relayout false so that none of them arranges on its
		/// own, and one ArrangeChildren at the end lays out everything once. EnterEditMode comes
		/// first so that the List-mode scroll setup and selection fill are in place before sizes
		/// are applied.
		/// </summary>
		public void RefreshAll() {
			EnterEditMode();
			UpdateWidths(false);
			UpdateHeights(false);
			UpdateSpacing(false);
			ReleaseChildren();
			ResetChildren();
			UpdateDimensions();
			UpdateHandles(false);
			UpdateHandleStates(false);
			ArrangeChildren(false, false);
		}

		/// <summary>
		/// With relayout true this arranges with refreshSelection set, so the List-mode selection
		/// is rebuilt even when the frame size has not changed.
		/// </summary>
		public void UpdateWidths(bool relayout) {
			foreach (HybridViewBase child in elements.Items) {
				(child as TimelineClipView).ApplyTrackMargins(relayout);
			}
			if (relayout) {
				ArrangeChildren(false, true);
			}
		}

		public void UpdateHeights(bool relayout) {
			foreach (HybridViewBase child in elements.Items) {
				(child as TimelineClipView).ApplyTrackSizes(relayout);
			}
			if (relayout) {
				ArrangeChildren(false, true);
			}
		}

		/// <summary>
		/// Applies track alignment to every child; unlike the other updates it has no relayout
		/// option.
		/// </summary>
		public void ReleaseChildren() {
			foreach (HybridViewBase child in elements.Items) {
				(child as TimelineClipView).ApplyTrackAlignment();
			}
		}

		/// <summary>
		/// With relayout true in List mode the arrange is forced, so child layouts are refreshed
		/// even when the frame size is unchanged.
		/// </summary>
		public void UpdateSpacing(bool relayout) {
			foreach (HybridViewBase child in elements.Items) {
				(child as TimelineClipView).ApplyTrackFlags(relayout);
			}
			if (relayout) {
				ArrangeChildren(Options.Mode == LayoutMode.List, false);
			}
		}

		public void ResetChildren() {
			foreach (HybridViewBase child in elements.Items) {
				(child as TimelineClipView).ApplyTimeRange();
			}
		}

		/// <summary>
		/// Repaints the overlay with Options.Colors.Overlay at 0.7, then updates each child's clip
		/// layout.
		/// </summary>
		public void UpdateDimensions() {
			overlay.SetBackgroundColor2(Options.Colors.Overlay, 0.7);
			foreach (HybridViewBase child in elements.Items) {
				(child as TimelineClipView).UpdateClipLayout();
			}
		}

		/// <summary>
		/// Single mode sizes to the measured content. List mode takes the frame bounds and skips
		/// the heavy work when the size has not changed, unless force or Options.ForceLayout is
		/// set.
		/// </summary>
		public void ArrangeChildren(bool force, bool refreshSelection) {
			Bounds bounds = Options.Frame.Bounds;
			if (Options.Mode == LayoutMode.Single) {
				RefreshChildLayouts();
				Bounds content = MeasureChildren();
				// With handles shown, the view fills the frame so the overlay and handles cover
				// it, and only the buffer is aligned inside it. Without handles, the whole view
				// shrinks to the content.
				if (Options.ShowHandles) {
					SetBounds(bounds);
					elements.BufferEntry.SetSize(content.Size.Width, content.Size.Height);
					LayoutOverlay();
					AlignContent(elements.BufferEntry, bounds.Size, content.Size);
				} else {
					SetSize(content.Size.Width, content.Size.Height);
					elements.BufferEntry.SetSize(content.Size.Width, content.Size.Height);
					// AlignContent returns a position relative to the frame, so the frame's origin
					// is added to Left and Top below. Example: Center alignment, frame at (10, 20)
					// of size 400x300, content 300x100 gives (50, 100) and then (60, 120).
					AlignContent(this, bounds.Size, content.Size);
					elements.BufferEntry.SetPosition(0.0, 0.0);
					Left = bounds.Location.X + Left;
					Top = bounds.Location.Y + Top;
				}
				elements.SetOffset(content.Size.Width);
				elements.FlushBuffer();
			} else if (Options.Mode == LayoutMode.List) {
				// Sizes are compared after truncating to thousandths. Example: widths 320.0004 and
				// 320.0009 both become 320000, so they count as unchanged.
				bool unchanged = Math.Truncate(Width * 1000.0) == Math.Truncate(bounds.Size.Width * 1000.0) && Math.Truncate(Height * 1000.0) == Math.Truncate(bounds.Size.Height * 1000.0);
				// && binds tighter than ||. Child layouts are refreshed when forced, when
				// ForceLayout is set, or when the size changed and LockLayout is off.
				if (force || (!unchanged && !Options.LockLayout || Options.ForceLayout)) {
					RefreshChildLayouts();
				}
				SetBounds(bounds);
				if (force || !unchanged || Options.ForceLayout) {
					if (!Options.LockLayout) {
						foreach (HybridViewBase child in elements.Items) {
							(child as TimelineClipView).ArrangeOverlayAt(bounds.Size.Width);
						}
					}
					// This branch is entered only when force, a size change or ForceLayout holds.
					// The overlay is therefore skipped only when ForceLayout alone caused the pass
					// and handles are hidden.
					if (Options.ShowHandles | force || !unchanged) {
						LayoutOverlay();
					}
					elements.SetBufferRange(0.0, 0.0, bounds.Size.Width, bounds.Size.Height);
					elements.SetOffset(bounds.Size.Width);
					if (!Options.LockLayout) {
						RefreshSelection();
					}
				} else if (refreshSelection) {
					RefreshSelection();
				}
			}
		}

		/// <summary>
		/// Rebuilds the visible window and reapplies the selection, but only in List mode with
		/// FollowSelection on.
		/// </summary>
		public void RefreshSelection() {
			if (Options.Mode == LayoutMode.List && Options.FollowSelection) {
				FillAroundSelection();
				ApplySelection();
			}
		}

		/// <summary>
		/// Only refreshes each handle's badge. With relayout true in List mode the arrange is
		/// forced.
		/// </summary>
		public void UpdateHandles(bool relayout) {
			UpdateHandle(HandlePosition.TopLeft);
			UpdateHandle(HandlePosition.TopRight);
			UpdateHandle(HandlePosition.MiddleLeft);
			UpdateHandle(HandlePosition.MiddleRight);
			UpdateHandle(HandlePosition.BottomLeft);
			UpdateHandle(HandlePosition.BottomRight);
			if (relayout) {
				ArrangeChildren(Options.Mode == LayoutMode.List, false);
			}
		}

		public void UpdateHandleStates(bool relayout) {
			ApplyHandleStates();
			if (relayout) {
				ArrangeChildren(false, false);
			}
		}

		/// <summary>
		/// Returns early when the new node matches the stored one by Id, NextId and PreviousId, so
		/// reselecting the same node causes no relayout.
		/// </summary>
		public void SelectNode(NodeInfo node) {
			if (selectedNode != null && selectedNode.Id == node.Id && selectedNode.NextId == node.NextId && selectedNode.PreviousId == node.PreviousId) {
				return;
			}
			selectedNode = node.Clone();
			// Single mode keeps at most one clip view: it creates it on the first selection and
			// afterwards points the existing one at the new node.
			if (Options.Mode == LayoutMode.Single) {
				if (elements.Items.Count == 0) {
					TimelineClipView clipView = new TimelineClipView(Tooltip, node, Options, context);
					clipView.BuildTracks();
					elements.AddItem(clipView);
				} else {
					(elements.Items[0] as TimelineClipView).SetClip(node);
				}
				ArrangeChildren(false, false);
			} else {
				// In List mode with FollowSelection the window is rebuilt around the new node;
				// otherwise the existing views only receive the new selection.
				if (Options.FollowSelection) {
					ClearSelection();
				} else {
					ApplySelection();
				}
			}
		}

		/// <summary>
		/// Only List mode is affected. FollowSelection detaches the scroll threshold handlers and
		/// rebuilds the window around the selection. Otherwise the handlers are attached, so that
		/// scrolling to either end loads more nodes.
		/// </summary>
		public void EnterEditMode() {
			if (Options.Mode == LayoutMode.List) {
				ScrollPanel panel = elements.BufferEntry as ScrollPanel;
				if (Options.FollowSelection) {
					panel.ClipToBounds = true;
					panel.SetHorizontalLock(true, false);
					panel.SetVerticalLock(true, false);
					DetachScrollHandlers();
					ClearSelection();
				} else {
					panel.ClipToBounds = true;
					panel.SetHorizontalLock(true, true);
					panel.SetVerticalLock(true, true);
					AttachScrollHandlers();
				}
			}
		}

		public void ClearSelection() {
			FillAroundSelection();
			ApplySelection();
		}

		/// <summary>
		/// Tries an exact match at the position first, then a lookup using Options.Arrange. If
		/// neither finds a node, the selection stays null and the layout is left as it was.
		/// </summary>
		public void SelectAt(double position) {
			selectedNode = null;
			NodeInfo node = Nodes.FindAt(position);
			if (node != null) {
				selectedNode = node.Clone();
			} else {
				NodeInfo nearest = Nodes.FindAt(position, Options.Arrange);
				if (nearest != null) {
					selectedNode = nearest.Clone();
				}
			}
			if (selectedNode != null) {
				FillAroundSelection();
				ApplySelection();
			}
		}

		/// <summary>
		/// Each private handler below re-raises one public event with the original sender. The null
		/// check covers the case of no subscribers.
		/// </summary>
		private void OnHandleTapped(object sender, System.EventArgs e) {
			if (Refreshed != null) {
				Refreshed(sender, e);
			}
		}

		/// <summary>
		/// Handle PointerDown is forwarded as PointerPressed.
		/// </summary>
		private void OnHandleDragMoved(object sender, PointerEventArgs e) {
			if (PointerPressed != null) {
				PointerPressed(sender, e);
			}
		}

		/// <summary>
		/// Handle Dragged is forwarded as PointerReleased.
		/// </summary>
		private void OnHandleDragFinished(object sender, DragEventArgs e) {
			if (PointerReleased != null) {
				PointerReleased(sender, e);
			}
		}

		private void OnHandleReleased(object sender, System.EventArgs e) {
			if (Selected != null) {
				Selected(sender, e);
			}
		}

		/// <summary>
		/// The overlay handlers forward to Moved, Dragged, DragEnded and Rearranged, in the order
		/// they are subscribed in AttachHandleEvents.
		/// </summary>
		private void OnOverlayTapped(object sender, System.EventArgs e) {
			if (Moved != null) {
				Moved(sender, e);
			}
		}

		private void OnOverlayDragMoved(object sender, PointerEventArgs e) {
			if (Dragged != null) {
				Dragged(sender, e);
			}
		}

		private void OnOverlayDragFinished(object sender, DragEventArgs e) {
			if (DragEnded != null) {
				DragEnded(sender, e);
			}
		}

		private void OnOverlayReleased(object sender, System.EventArgs e) {
			if (Rearranged != null) {
				Rearranged(sender, e);
			}
		}

		private void OnChildChanged(object sender, EventArgs e) {
			if (Closed != null) {
				Closed(sender, e);
			}
		}

		private void OnScrolled(object sender, EventArgs e) {
		}

		/// <summary>
		/// Raised when the scroll panel reaches its lower threshold; adds the next node's view
		/// below the last one.
		/// </summary>
		private void OnReachedEnd(object sender, EventArgs e) {
			AppendNext();
		}

		/// <summary>
		/// Raised at the upper threshold; adds the previous node's view above the first one.
		/// </summary>
		private void OnReachedStart(object sender, EventArgs e) {
			PrependPrevious();
		}

		/// <summary>
		/// Both casts assume the shape is a TimelineClipView. Each subscription is paired with a
		/// log key that RemoveShape unregisters.
		/// </summary>
		public void AddShape(IShape shape) {
			(shape as TimelineClipView).Changed += OnChildChanged;
			TimelineClipView clipView = shape as TimelineClipView;
			eventLog.Register("nnnm");
			clipView.Clicked += OnChildClicked;
			eventLog.Register("qnnm");
			clipView.Dragged += OnChildDragged;
			eventLog.Register("pnnm");
		}

		/// <summary>
		/// Mirrors AddShape: the same three handlers are removed and the same keys are
		/// unregistered.
		/// </summary>
		public void RemoveShape(IShape shape) {
			(shape as TimelineClipView).Changed -= OnChildChanged;
			TimelineClipView clipView = shape as TimelineClipView;
			eventLog.Unregister("nnnm");
			clipView.Clicked -= OnChildClicked;
			eventLog.Unregister("qnnm");
			clipView.Dragged -= OnChildDragged;
			eventLog.Unregister("pnnm");
		}

		private void OnChildClicked(object sender, EventArgs e) {
		}

		private void OnChildDragged(object sender, EventArgs e) {
		}

		/// <summary>
		/// Does nothing when the list is empty or the last node has no neighbor below. The new view
		/// is arranged at the frame width, as List-mode ArrangeChildren does for existing children.
		/// </summary>
		private void AppendNext() {
			TimelineClipView last = elements.LastItem as TimelineClipView;
			if (last != null) {
				NodeInfo next = Nodes.GetNeighbor(last.Clip.Id, Direction.Down);
				if (next != null) {
					TimelineClipView clipView = new TimelineClipView(Tooltip, next, Options, context);
					clipView.BuildTracks();
					clipView.ArrangeOverlayAt(Options.Frame.Bounds.Size.Width);
					elements.AddItem(clipView);
					elements.FlushBuffer();
				}
			}
		}

		/// <summary>
		/// Puts the new view at index 0 and flushes the buffer; does nothing when the list is empty
		/// or the first node has no neighbor above.
		/// </summary>
		private void PrependPrevious() {
			TimelineClipView first = elements.FirstItem as TimelineClipView;
			if (first != null) {
				NodeInfo previous = Nodes.GetNeighbor(first.Clip.Id, Direction.Up);
				if (previous != null) {
					TimelineClipView clipView = new TimelineClipView(Tooltip, previous, Options, context);
					clipView.BuildTracks();
					clipView.ArrangeOverlayAt(Options.Frame.Bounds.Size.Width);
					elements.ReplaceItemAt(0, clipView);
					elements.FlushBuffer();
				}
			}
		}

		/// <summary>
		/// Content is at 2, the overlay at 3 and the handles at 4, so handles receive touches above
		/// the overlay.
		/// </summary>
		private void ApplyZOrder() {
			elements.BufferEntry.ZIndex = 2;
			overlay.ZIndex = 3;
			foreach (CardView handle in handles) {
				handle.ZIndex = 4;
			}
		}

		/// <summary>
		/// DebugName is set to the position name. PositionHandles and UpdateHandle find each handle
		/// by this name, so renaming it breaks both lookups.
		/// </summary>
		private CardView CreateHandle(HandlePosition position) {
			CardView handle = new CardView(ContentLoaders.GetHandleImage(position), null, HandleKind.Handle, true, context);
			handle.BuildLayers();
			handle.DebugName = position.ToString();
			handle.Tooltip = Tooltip;
			handle.SetTopBadge(HandleStyle.None);
			return handle;
		}

		/// <summary>
		/// Handles are square with side ContentLoaders.HandleSize and pinned to the corners and
		/// side midpoints of the frame. Example: area 200x100 and size 20 put MiddleRight at (180,
		/// 40).
		/// </summary>
		private void PositionHandles() {
			if (handles != null) {
				double size = ContentLoaders.HandleSize;
				Size area = Options.Frame.Bounds.Size;
				foreach (CardView handle in handles) {
					// Only resizes when the current size differs, so repeated layouts skip
					// needless resizes.
					if (handle.Width != size || handle.Height != size) {
						handle.ResizeTo(size);
					}
					switch (ContentLoaders.ParseHandlePosition(handle.DebugName)) {
						case HandlePosition.TopLeft:
							handle.SetPosition(0.0, 0.0);
							break;
						case HandlePosition.TopRight:
							handle.SetPosition(area.Width - size, 0.0);
							break;
						case HandlePosition.MiddleLeft:
							handle.SetPosition(0.0, (area.Height - size) / 2.0);
							break;
						case HandlePosition.MiddleRight:
							handle.SetPosition(area.Width - size, (area.Height - size) / 2.0);
							break;
						case HandlePosition.BottomLeft:
							handle.SetPosition(0.0, area.Height - size);
							break;
						case HandlePosition.BottomRight:
							handle.SetPosition(area.Width - size, area.Height - size);
							break;
					}
				}
			}
		}

		private void RefreshChildLayouts() {
			foreach (HybridViewBase child in elements.Items) {
				(child as TimelineClipView).RefreshLayout();
			}
		}

		/// <summary>
		/// Width is the widest child, height the sum of all child heights, and X the smallest child
		/// Left. Y stays 0.
		/// </summary>
		private Bounds MeasureChildren() {
			Bounds total = new Bounds(double.MaxValue, 0.0, 0.0, 0.0);
			foreach (HybridViewBase child in elements.Items) {
				if (total.Size.Width < child.Width) {
					total.Size.Width = child.Width;
				}
				total.Size.Height += child.Height;
				if (total.Location.X > child.Left) {
					total.Location.X = child.Left;
				}
			}
			// X starts at double.MaxValue so that the first child always lowers it. With no
			// children it is reset to 0, which gives empty bounds at the origin.
			if (total.Location.X == double.MaxValue) {
				total.Location.X = 0.0;
			}
			return total;
		}

		/// <summary>
		/// Offsets are container minus content, so content larger than the container gets a
		/// negative position. Example: Center with container 400 and content 500 gives x = -50.
		/// </summary>
		private void AlignContent(HybridViewBase view, Size container, Size content) {
			switch (Options.Alignment) {
				case Alignment3.TopLeft:
					view.SetPosition(0.0, 0.0);
					break;
				case Alignment3.TopRight:
					view.SetPosition(container.Width - content.Width, 0.0);
					break;
				case Alignment3.TopCenter:
					view.SetPosition((container.Width - content.Width) / 2.0, 0.0);
					break;
				case Alignment3.MiddleLeft:
					view.SetPosition(0.0, (container.Height - content.Height) / 2.0);
					break;
				case Alignment3.MiddleRight:
					view.SetPosition(container.Width - content.Width, (container.Height - content.Height) / 2.0);
					break;
				case Alignment3.Default:
				case Alignment3.Center:
					view.SetPosition((container.Width - content.Width) / 2.0, (container.Height - content.Height) / 2.0);
					break;
				case Alignment3.BottomLeft:
					view.SetPosition(0.0, container.Height - content.Height);
					break;
				case Alignment3.BottomRight:
					view.SetPosition(container.Width - content.Width, container.Height - content.Height);
					break;
				case Alignment3.BottomCenter:
					view.SetPosition((container.Width - content.Width) / 2.0, container.Height - content.Height);
					break;
			}
		}

		private void ApplyHandleStates() {
			foreach (CardView handle in handles) {
				handle.State = HandleState;
			}
			overlay.State = HandleState;
		}

		/// <summary>
		/// The overlay covers the full frame area from the view's origin, and the handles are
		/// repositioned to match.
		/// </summary>
		private void LayoutOverlay() {
			Size area = Options.Frame.Bounds.Size;
			overlay.SetBounds(0.0, 0.0, area.Width, area.Height);
			PositionHandles();
		}

		/// <summary>
		/// Disabled positions get HandleStyle.None. Enabled ones get the badge of the same name.
		/// </summary>
		private void UpdateHandle(HandlePosition position) {
			if (handles != null) {
				CardView handle = handles.Find(item => item.DebugName == position.ToString());
				if (!Options.IsHandleEnabled(position)) {
					handle.SetTopBadge(HandleStyle.None);
				} else {
					switch (position) {
						case HandlePosition.TopLeft:
							handle.SetTopBadge(HandleStyle.TopLeft);
							break;
						case HandlePosition.TopRight:
							handle.SetTopBadge(HandleStyle.TopRight);
							break;
						case HandlePosition.MiddleLeft:
							handle.SetTopBadge(HandleStyle.MiddleLeft);
							break;
						case HandlePosition.MiddleRight:
							handle.SetTopBadge(HandleStyle.MiddleRight);
							break;
						case HandlePosition.BottomLeft:
							handle.SetTopBadge(HandleStyle.BottomLeft);
							break;
						case HandlePosition.BottomRight:
							handle.SetTopBadge(HandleStyle.BottomRight);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Removes every item from index to the end. It removes at the same index each time,
		/// because each removal moves the next item into that slot.
		/// </summary>
		private void RemoveFrom(int index) {
			while (index < elements.Items.Count) {
				elements.RemoveItem(elements.Items[index] as TimelineClipView);
			}
		}

		/// <summary>
		/// Removes items index down to 0, working backwards so that lower indexes stay valid. A
		/// negative index removes nothing.
		/// </summary>
		private void RemoveUpTo(int index) {
			while (index >= 0) {
				elements.RemoveItem(elements.Items[index] as TimelineClipView);
				index--;
			}
		}

		private void RemoveAllChildren() {
			while (elements.Items.Count > 0) {
				elements.RemoveItem(elements.Items[0] as TimelineClipView);
			}
		}

		/// <summary>
		/// Keeps a chain of linked nodes around an anchor in List mode, reusing views whose Clip.Id
		/// matches the chain and adding new ones only at the edges. Start fills downward from the
		/// top, End fills upward to the bottom, and any other arrange value centres the anchor. It
		/// returns early when there is no selection, or when no anchor node can be found.
		/// </summary>
		private void FillAroundSelection() {
			if (Options.Mode == LayoutMode.List) {
				NodeInfo anchor = null;
				if (Options.Arrange == ArrangeKind.Start) {
					bool found = false;
					if (selectedNode != null) {
						// An anchor node is used as it is; otherwise the node its NextId links to
						// becomes the anchor.
						if (selectedNode.IsAnchor) {
							anchor = selectedNode;
						} else if (selectedNode.HasNext) {
							anchor = Nodes.Items[selectedNode.NextId];
						} else {
							return;
						}
						// Drops leading views until the anchor's view is first. If the list
						// empties first, found stays false and a fresh anchor view is put at index
						// 0.
						while (true) {
							if (elements.Items.Count > 0) {
								TimelineClipView first = elements.Items[0] as TimelineClipView;
								if (first.Clip.Id != anchor.Id) {
									elements.RemoveItem(first);
								} else {
									found = true;
									break;
								}
							} else {
								break;
							}
						}
					} else {
						return;
					}
					if (!found) {
						TimelineClipView anchorView = new TimelineClipView(Tooltip, anchor, Options, context);
						anchorView.BuildTracks();
						elements.ReplaceItemAt(0, anchorView);
					}
					NodeInfo node = anchor;
					// Walks down the kept views, summing heights. It trims the rest when the chain
					// ends, when the buffer height is reached, or when the next view is not the
					// linked next node. It stops without trimming when it reaches the last view,
					// so the following loop can extend from there. Example: buffer 300, views of
					// 100 each: the sum reaches 300 at index 2 and everything after it is removed.
					double available = elements.BufferEntry.Height;
					int index = 0;
					double filled = 0.0;
					while (true) {
						if (node == null || !node.HasNext) {
							if (node != null) {
								filled += elements.Items[index].Height;
							}
							RemoveFrom(index + 1);
							break;
						}
						filled += elements.Items[index].Height;
						if (filled >= available) {
							RemoveFrom(index + 1);
							break;
						}
						if (index == elements.Items.Count - 1) {
							break;
						}
						TimelineClipView following = elements.Items[index + 1] as TimelineClipView;
						if (node.NextId != following.Clip.Id) {
							RemoveFrom(index + 1);
							break;
						}
						index++;
						node = Nodes.GetNeighbor(node.Id, Direction.Down);
					}
					// Appends views for the nodes below until their heights cover the buffer, or
					// until no neighbor is left.
					while (filled < available) {
						node = Nodes.GetNeighbor(node.Id, Direction.Down);
						if (node == null) {
							break;
						}
						TimelineClipView addedView = new TimelineClipView(Tooltip, node, Options, context);
						addedView.BuildTracks();
						elements.AddItem(addedView);
						filled += elements.Items[elements.Items.Count - 1].Height;
					}
					elements.FlushBuffer();
					// Top-aligned: the anchor's view sits at the top of the buffer.
					elements.ShiftBuffer(0.0);
				} else if (Options.Arrange == ArrangeKind.End) {
					bool found = false;
					if (selectedNode != null) {
						if (selectedNode.IsAnchor) {
							anchor = selectedNode;
						} else if (selectedNode.HasPrevious) {
							anchor = Nodes.Items[selectedNode.PreviousId];
						} else {
							return;
						}
						// If the anchor is already shown, views after it are dropped. If not, its
						// view is appended after the views already there, and the backward walk
						// trims the ones that do not link to it.
						for (int i = 0; i < elements.Items.Count; i++) {
							if ((elements.Items[i] as TimelineClipView).Clip.Id == anchor.Id) {
								found = true;
								RemoveFrom(i + 1);
								break;
							}
						}
					} else {
						return;
					}
					if (!found) {
						TimelineClipView anchorView = new TimelineClipView(Tooltip, anchor, Options, context);
						anchorView.BuildTracks();
						elements.AddItem(anchorView);
					}
					NodeInfo node = anchor;
					double available = elements.BufferEntry.Height;
					// Mirrors the Start walk, but goes from the last view upwards and trims the
					// views before the stopping index.
					int index = elements.Items.Count - 1;
					double filled = 0.0;
					while (true) {
						if (node == null || !node.HasPrevious) {
							if (node != null) {
								filled += elements.Items[index].Height;
							}
							RemoveUpTo(index - 1);
							break;
						}
						filled += elements.Items[index].Height;
						if (filled >= available) {
							RemoveUpTo(index - 1);
							break;
						}
						if (index == 0) {
							break;
						}
						TimelineClipView preceding = elements.Items[index - 1] as TimelineClipView;
						if (node.PreviousId != preceding.Clip.Id) {
							RemoveUpTo(index - 1);
							break;
						}
						index--;
						node = Nodes.GetNeighbor(node.Id, Direction.Up);
					}
					while (filled < available) {
						node = Nodes.GetNeighbor(node.Id, Direction.Up);
						if (node == null) {
							break;
						}
						TimelineClipView addedView = new TimelineClipView(Tooltip, node, Options, context);
						addedView.BuildTracks();
						// Each new view goes in at index 0, above the current first view, and its
						// height is read back from there.
						elements.ReplaceItemAt(0, addedView);
						filled += elements.Items[0].Height;
					}
					elements.FlushBuffer();
					// Bottom-aligns the anchor by scrolling past the overflow. Example: buffer 300
					// and three views of 120 give 360, so the buffer shifts by 60.
					if (filled < available) {
						elements.ShiftBuffer(0.0);
					} else {
						elements.ShiftBuffer(filled - available);
					}
				} else {
					// Centre mode prefers the node linked by NextId as anchor and falls back to
					// the one linked by PreviousId. If the anchor is not shown, all views are
					// cleared.
					int anchorIndex = 0;
					bool found = false;
					if (selectedNode != null) {
						if (selectedNode.IsAnchor) {
							anchor = selectedNode;
						} else if (selectedNode.HasNext) {
							anchor = Nodes.Items[selectedNode.NextId];
						} else if (selectedNode.HasPrevious) {
							anchor = Nodes.Items[selectedNode.PreviousId];
						} else {
							return;
						}
						for (int i = 0; i < elements.Items.Count; i++) {
							if ((elements.Items[i] as TimelineClipView).Clip.Id == anchor.Id) {
								found = true;
								anchorIndex = i;
								break;
							}
						}
					} else {
						return;
					}
					if (!found) {
						RemoveAllChildren();
						TimelineClipView anchorView = new TimelineClipView(Tooltip, anchor, Options, context);
						anchorView.BuildTracks();
						elements.AddItem(anchorView);
						anchorIndex = 0;
					}
					NodeInfo node = anchor;
					// Each half fills half the buffer height. The anchor counts half of its own
					// height, so the two halves meet at its middle.
					double half = elements.BufferEntry.Height / 2.0;
					int index = anchorIndex;
					double filled = 0.0;
					while (true) {
						if (node == null || !node.HasNext) {
							if (node != null) {
								if (index == anchorIndex) {
									filled += elements.Items[index].Height / 2.0;
								} else {
									filled += elements.Items[index].Height;
								}
							}
							RemoveFrom(index + 1);
							break;
						}
						if (index == anchorIndex) {
							filled += elements.Items[index].Height / 2.0;
						} else {
							filled += elements.Items[index].Height;
						}
						if (filled >= half) {
							RemoveFrom(index + 1);
							break;
						}
						if (index == elements.Items.Count - 1) {
							break;
						}
						TimelineClipView following = elements.Items[index + 1] as TimelineClipView;
						if (node.NextId != following.Clip.Id) {
							RemoveFrom(index + 1);
							break;
						}
						index++;
						node = Nodes.GetNeighbor(node.Id, Direction.Down);
					}
					while (filled < half) {
						node = Nodes.GetNeighbor(node.Id, Direction.Down);
						if (node == null) {
							break;
						}
						TimelineClipView addedView = new TimelineClipView(Tooltip, node, Options, context);
						addedView.BuildTracks();
						elements.AddItem(addedView);
						filled += elements.Items[elements.Items.Count - 1].Height;
					}
					// The backward pass starts again from anchorIndex. The forward pass only
					// removed views after the anchor, so that index is still valid here.
					node = anchor;
					half = elements.BufferEntry.Height / 2.0;
					index = anchorIndex;
					filled = 0.0;
					while (true) {
						if (node == null || !node.HasPrevious) {
							if (node != null) {
								if (index == anchorIndex) {
									filled += elements.Items[index].Height / 2.0;
								} else {
									filled += elements.Items[index].Height;
								}
							}
							RemoveUpTo(index - 1);
							break;
						}
						if (index == anchorIndex) {
							filled += elements.Items[index].Height / 2.0;
						} else {
							filled += elements.Items[index].Height;
						}
						if (filled >= half) {
							RemoveUpTo(index - 1);
							break;
						}
						if (index == 0) {
							break;
						}
						TimelineClipView preceding = elements.Items[index - 1] as TimelineClipView;
						if (node.PreviousId != preceding.Clip.Id) {
							RemoveUpTo(index - 1);
							break;
						}
						index--;
						node = Nodes.GetNeighbor(node.Id, Direction.Up);
					}
					while (filled < half) {
						node = Nodes.GetNeighbor(node.Id, Direction.Up);
						if (node == null) {
							break;
						}
						TimelineClipView addedView = new TimelineClipView(Tooltip, node, Options, context);
						addedView.BuildTracks();
						elements.ReplaceItemAt(0, addedView);
						filled += elements.Items[0].Height;
					}
					elements.FlushBuffer();
					// Shifts so that the anchor's middle sits at the buffer centre. Example:
					// buffer 400 (half 200), anchor 100 counting 50, two views of 100 above it:
					// the sum reaches 250, the shift is 50, and the anchor spans 150 to 250.
					if (filled < half) {
						elements.ShiftBuffer(0.0);
					} else {
						elements.ShiftBuffer(filled - half);
					}
				}
			}
		}

		/// <summary>
		/// Every child receives the same selected node, which may be null.
		/// </summary>
		private void ApplySelection() {
			foreach (HybridViewBase child in elements.Items) {
				(child as TimelineClipView).SetClip(selectedNode);
			}
		}

		/// <summary>
		/// Subscribes the scroll panel's value and threshold events, so that scrolling to either
		/// end loads neighboring nodes.
		/// </summary>
		private void AttachScrollHandlers() {
			if (!scrollHandlersAttached) {
				elements.ValueChanged += OnScrolled;
				eventLog.Register("flm");
				elements.LowerThresholdReached += OnReachedEnd;
				eventLog.Register("dlm");
				elements.UpperThresholdReached += OnReachedStart;
				eventLog.Register("clm");
				scrollHandlersAttached = true;
			}
		}

		private void DetachScrollHandlers() {
			if (scrollHandlersAttached) {
				elements.ValueChanged -= OnScrolled;
				eventLog.Unregister("flm");
				elements.LowerThresholdReached -= OnReachedEnd;
				eventLog.Unregister("dlm");
				elements.UpperThresholdReached -= OnReachedStart;
				eventLog.Unregister("clm");
				scrollHandlersAttached = false;
			}
		}

		/// <summary>
		/// The overlay accepts taps and drags, while the handles accept drags only; taps on the
		/// handles still arrive through SingleTapped. Each subscription logs a key that
		/// DetachHandleEvents unregisters in the same order.
		/// </summary>
		private void AttachHandleEvents() {
			overlay.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.Drag, CommandKind.DragStart, CommandKind.DragEnd });
			overlay.SingleTapped += OnOverlayTapped;
			eventLog.Register("hbp");
			overlay.PointerDown += OnOverlayDragMoved;
			eventLog.Register("gbp");
			overlay.Dragged += OnOverlayDragFinished;
			eventLog.Register("lbp");
			overlay.GestureReleased += OnOverlayReleased;
			eventLog.Register("mbp");
			foreach (CardView handle in handles) {
				handle.SingleTapped += OnHandleTapped;
				eventLog.Register("cpnp");
				handle.UpdateAll(new List<CommandKind> { CommandKind.Drag, CommandKind.DragStart, CommandKind.DragEnd });
				handle.PointerDown += OnHandleDragMoved;
				eventLog.Register("dpnp");
				handle.Dragged += OnHandleDragFinished;
				eventLog.Register("fpnp");
				handle.GestureReleased += OnHandleReleased;
				eventLog.Register("hpnp");
			}
		}

		private void DetachHandleEvents() {
			overlay.SingleTapped -= OnOverlayTapped;
			eventLog.Unregister("hbp");
			overlay.PointerDown -= OnOverlayDragMoved;
			eventLog.Unregister("gbp");
			overlay.Dragged -= OnOverlayDragFinished;
			eventLog.Unregister("lbp");
			overlay.GestureReleased -= OnOverlayReleased;
			eventLog.Unregister("mbp");
			foreach (CardView handle in handles) {
				handle.SingleTapped -= OnHandleTapped;
				eventLog.Unregister("cpnp");
				handle.PointerDown -= OnHandleDragMoved;
				eventLog.Unregister("dpnp");
				handle.Dragged -= OnHandleDragFinished;
				eventLog.Unregister("fpnp");
				handle.GestureReleased -= OnHandleReleased;
				eventLog.Unregister("hpnp");
			}
		}

		private bool disposed = false;

		/// <summary>
		/// The disposed flag makes a second call do nothing. The element collection is released
		/// first, then the event subscriptions, and the log is dumped before the overlay and
		/// handles are removed and disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposed) {
				return;
			}
			if (disposing) {
				RemoveChild(elements.BufferEntry);
				elements.Dispose();
				DetachHandleEvents();
				DetachScrollHandlers();
				ConsoleLogger.Log(eventLog.Dump());
				RemoveChild(overlay);
				overlay.Dispose();
				foreach (CardView handle in handles) {
					RemoveChild(handle);
					handle.Dispose();
				}
			}
			disposed = true;
			base.Dispose(disposing);
		}
	}
}
