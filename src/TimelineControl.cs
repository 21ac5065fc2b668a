using System;
using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// A row of a schedule (ScheduleView): on the left a timeline's expander (a page's), caption and edit
	/// marker, with its details below the caption on request; on the right its track, the ruler's marks
	/// from its range, scrolled sideways. The expander opens or closes the page (PageChanged); the caption
	/// selects the timeline (HeaderChanged; a double tap: LeftPanelChanged, a long press: ItemsChanged); the
	/// track activates it (RightPanelChanged; a double tap: Invalidated, a long press: SelectionChanged, a
	/// drag scrolls it: ScrollChanged); the details ask for its enlargement (TooltipRequested with its key;
	/// a long press: DetailChanged). The row goes by its timeline's key (its Id and Caption).
	/// </summary>
	public class TimelineControl : ContainerFrame, ITimelineHost, IDisposable
	{
		private EventLog eventLog;
		private object owner;
		private TimelineModel timeline;
		private Effect style;
		private Effect currentEffect = ContentLoaders.DefaultLeftStyle;
		private Effect pendingEffect = ContentLoaders.DefaultRightStyle;
		private ShadowedTextLabel expander;
		private ShadowedTextLabel captionLabel;
		private BorderedFrame marker;
		private ContainerFrame track;
		private ShadowedTextLabel details;
		private List<BorderedFrame> marks = new List<BorderedFrame>();
		private List<double> rulerData = new List<double>();
		private Direction rulerDirection = Direction.Right;
		private double rulerOffset;
		private double rulerMin;
		private double rulerMax = 100;
		private Brush2 rulerStart = new Brush2();
		private Brush2 rulerEnd = new Brush2();
		private double scrollOffset;
		private double width;
		private bool disposed;

		public event EventHandler<EventArgs> HeaderChanged, Invalidated, PageChanged, LeftPanelChanged, RightPanelChanged, ScrollChanged, ItemsChanged, SelectionChanged, DetailChanged;
		public event EventHandler<TooltipEventArgs> TooltipRequested;

		public TimelineControl(TimelineModel timeline, Effect style, object context) : base(context) {
			eventLog = new EventLog();
			owner = context;
			this.timeline = timeline;
			this.style = style;
			Id = DebugName = Caption = timeline.Key;
		}

		public TimelineModel Source {
			get { return timeline; }
		}

		private double Indent {
			get { return timeline.Level * ContentLoaders.RowHeight / 2; }
		}

		private double TrackLeft {
			get { return Indent + ContentLoaders.RowHeight * 1.25 + captionLabel.Width + rulerOffset; }
		}

		/// <summary>
		/// The width the row needs: its left part and the ruler's range.
		/// </summary>
		public double TotalExtent {
			get { return TrackLeft + rulerMax - rulerMin; }
		}

		public double RequiredWidth {
			get { return TotalExtent; }
		}

		/// <summary>
		/// Where the details show, while they do.
		/// </summary>
		public Bounds SelectedItem {
			get { return details.State == NodeState.Visible ? details.Bounds : null; }
		}

		public void Initialize() {
			expander = NewLabel("expander");
			captionLabel = NewLabel("caption");
			details = NewLabel("details");
			details.State = NodeState.Hidden;
			marker = new BorderedFrame(owner) { DebugName = "marker" };
			marker.SetFillColor(NamedColor.Yellow);
			marker.State = NodeState.Hidden;
			track = new ContainerFrame(owner) { DebugName = "track" };
			AddChild(expander);
			AddChild(captionLabel);
			AddChild(marker);
			AddChild(track);
			AddChild(details);
			UpdateHeaderState();
			UpdatePageCaption();
			Subscribe();
		}

		private ShadowedTextLabel NewLabel(string name) {
			var label = new ShadowedTextLabel(owner) { DebugName = name };
			label.SetTextSize(ContentLoaders.RowHeight / 3);
			label.SetTextColor(ColorConverter.GetColor(NamedColor.White));
			return label;
		}

		/// <summary>
		/// The expander shows a page's state: + closed, - open; a loaded page with no children has none.
		/// </summary>
		public void UpdateHeaderState() {
			PageModel page = timeline as PageModel;
			expander.Text = page == null ? "" : page.IsExpanded ? "-" : "+";
			expander.State = page == null || (page.IsLoaded && page.Children.Count == 0) ? NodeState.Hidden : NodeState.Visible;
		}

		/// <summary>
		/// The caption shows the timeline's name, emphasized while it is selected, on the row's colours.
		/// </summary>
		public void UpdatePageCaption() {
			captionLabel.Text = System.IO.Path.GetFileName(timeline.Key);
			captionLabel.Emphasized = timeline.IsSelected;
			ApplyState();
			LayoutControls();
		}

		public void UpdatePageState() {
			UpdateHeaderState();
			UpdatePageCaption();
		}

		public void SetRulerData(List<double> data) {
			rulerData = data;
		}

		public void SetRulerDirection(Direction direction) {
			rulerDirection = direction;
		}

		public void SetRulerOffset(double offset) {
			rulerOffset = offset;
		}

		public void SetRulerRange(Brush2 start, Brush2 end, double min, double max) {
			rulerStart = start;
			rulerEnd = end;
			rulerMin = min;
			rulerMax = max;
		}

		public void SetScrollOffset(double offset) {
			scrollOffset = offset;
			LayoutMarks();
		}

		public void SetMarkerVisible(bool visible) {
			marker.State = visible ? NodeState.Visible : NodeState.Hidden;
		}

		public void ShowDetails() {
			details.State = NodeState.Visible;
			RefreshDetails();
		}

		public void HideDetails() {
			details.State = NodeState.Hidden;
		}

		public void RefreshDetails() {
			details.Text = timeline.Key;
			LayoutControls();
		}

		/// <summary>
		/// Places the parts in a row RowHeight high: the expander indented by half a row a level, the caption,
		/// the marker, then the track to the row's width, with the details over the caption's lower half.
		/// </summary>
		public void LayoutControls() {
			double height = ContentLoaders.RowHeight;
			double left = Indent + height;
			captionLabel.SetBounds(left, 0, captionLabel.MeasureText(captionLabel.Text, double.MaxValue, height).Width, height);
			expander.SetBounds(Indent, 0, height, height);
			marker.SetBounds(left + captionLabel.Width, height / 4, height / 4, height / 2);
			track.SetBounds(TrackLeft, 0, Math.Max(width, TotalExtent) - TrackLeft, height);
			details.SetBounds(left, height / 2, details.MeasureText(details.Text, double.MaxValue, height / 2).Width, height / 2);
			SetSize(Math.Max(width, TotalExtent), height);
			LayoutMarks();
		}

		/// <summary>
		/// One mark a value of the ruler's range, placed from its start (from its end when the ruler runs
		/// left), less the scroll offset, and coloured from the start colour to the end colour along the range.
		/// </summary>
		private void LayoutMarks() {
			foreach (BorderedFrame mark in marks) {
				track.RemoveChild(mark);
				mark.Dispose();
			}
			marks.Clear();
			double range = rulerMax - rulerMin;
			foreach (double value in rulerData) {
				if (value < rulerMin || value > rulerMax || range <= 0)
					continue;
				double share = (value - rulerMin) / range;
				var mark = new BorderedFrame(owner) { DebugName = "mark" + marks.Count };
				mark.SetFillColor(new Brush2(rulerStart.r + (int)((rulerEnd.r - rulerStart.r) * share), rulerStart.g + (int)((rulerEnd.g - rulerStart.g) * share), rulerStart.b + (int)((rulerEnd.b - rulerStart.b) * share)));
				mark.SetBounds((rulerDirection == Direction.Left ? rulerMax - value : value - rulerMin) - scrollOffset, 0, 1, ContentLoaders.RowHeight);
				track.AddChild(mark);
				marks.Add(mark);
			}
		}

		public override void Refresh() {
			base.Refresh();
			ApplyState();
			LayoutMarks();
		}

		public override void Reset() {
			base.Reset();
			LayoutControls();
		}

		// As a row of a list: laid out at the list's width, on its current colours, or its pending ones while
		// selected; the track takes the row's own style.
		public void LayoutPanels(double width) {
			this.width = width;
			LayoutControls();
		}

		public void SetCurrentState(Effect effect, bool apply, bool animate) {
			currentEffect = effect;
			if (apply)
				ApplyState();
		}

		public void SetPendingState(Effect effect, bool apply, bool animate) {
			pendingEffect = effect;
			if (apply)
				ApplyState();
		}

		public void ApplyState() {
			Effect effect = timeline.IsSelected ? pendingEffect : currentEffect;
			SetBackgroundColor2(effect.Fill.Color, effect.Opacity);
			track.SetBackgroundColor2(style.Fill.Color, style.Opacity);
		}

		public void UpdateImage() {
			UpdateHeaderState();
		}

		public void Start() {}

		public void Stop() {}

		public void Pause() {}

		private void Raise(EventHandler<EventArgs> handler) {
			if (handler != null)
				handler(this, new EventArgs());
		}

		private void OnExpanderTapped(object sender, EventArgs e) {
			PageModel page = timeline as PageModel;
			if (page != null) {
				page.IsExpanded = !page.IsExpanded;
				UpdateHeaderState();
			}
			Raise(PageChanged);
		}

		private void OnCaptionTapped(object sender, EventArgs e) { Raise(HeaderChanged); }

		private void OnCaptionDoubleTapped(object sender, EventArgs e) { Raise(LeftPanelChanged); }

		private void OnCaptionLongPressed(object sender, EventArgs e) { Raise(ItemsChanged); }

		private void OnTrackTapped(object sender, EventArgs e) { Raise(RightPanelChanged); }

		private void OnTrackDoubleTapped(object sender, EventArgs e) { Raise(Invalidated); }

		private void OnTrackLongPressed(object sender, EventArgs e) { Raise(SelectionChanged); }

		private void OnTrackDragged(object sender, DragEventArgs e) {
			SetScrollOffset(scrollOffset - e.DeltaX);
			Raise(ScrollChanged);
		}

		private void OnDetailsTapped(object sender, EventArgs e) {
			if (TooltipRequested != null)
				TooltipRequested(this, new TooltipEventArgs(timeline.Key));
		}

		private void OnDetailsLongPressed(object sender, EventArgs e) { Raise(DetailChanged); }

		private void Subscribe() {
			expander.UpdateItem(CommandKind.Tap);
			captionLabel.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.DoubleTap, CommandKind.LongPress });
			track.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.DoubleTap, CommandKind.LongPress, CommandKind.DragMove });
			details.UpdateAll(new List<CommandKind> { CommandKind.Tap, CommandKind.LongPress });
			expander.SingleTapped += OnExpanderTapped;
			captionLabel.SingleTapped += OnCaptionTapped;
			captionLabel.DoubleTapped += OnCaptionDoubleTapped;
			captionLabel.LongPressed += OnCaptionLongPressed;
			track.SingleTapped += OnTrackTapped;
			track.DoubleTapped += OnTrackDoubleTapped;
			track.LongPressed += OnTrackLongPressed;
			track.Dragged += OnTrackDragged;
			details.SingleTapped += OnDetailsTapped;
			details.LongPressed += OnDetailsLongPressed;
			eventLog.Register("row");
		}

		private void Unsubscribe() {
			expander.SingleTapped -= OnExpanderTapped;
			captionLabel.SingleTapped -= OnCaptionTapped;
			captionLabel.DoubleTapped -= OnCaptionDoubleTapped;
			captionLabel.LongPressed -= OnCaptionLongPressed;
			track.SingleTapped -= OnTrackTapped;
			track.DoubleTapped -= OnTrackDoubleTapped;
			track.LongPressed -= OnTrackLongPressed;
			track.Dragged -= OnTrackDragged;
			details.SingleTapped -= OnDetailsTapped;
			details.LongPressed -= OnDetailsLongPressed;
			eventLog.Unregister("row");
		}

		/// <summary>
		/// The list disposes a row it removes, and the view disposes it again; the second call does nothing.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposed)
				return;
			if (disposing) {
				Unsubscribe();
				ConsoleLogger.Debug(eventLog.Dump());
				foreach (HybridViewBase part in new HybridViewBase[] { expander, captionLabel, marker, track, details }) {
					RemoveChild(part);
					part.Dispose();
				}
			}
			disposed = true;
			base.Dispose(disposing);
		}
	}
}
