using System;

namespace DalraVel
{
	public class PageView : ContainerFrame, IPaneContent, ITimelineHost, IDisposable
	{
		private EventLog eventLog;
		private object owner;
		private PageItem item;
		private PageContext pageContext;
		private PageLayout layout;
		private bool highQuality;

		private CardView card;
		private ShadowedTextLabel indexLabel;
		private ShadowedTextLabel valueLabel;
		private ShadowedTextLabel nameLabel;
		private BorderedFrame border;
		private CardView cancelButton;
		private CardView confirmButton;
		private TextInputField nameEditor;
		private bool editing;
		private Effect currentEffect;
		private Effect pendingEffect;
		private bool disposed;

		public event EventHandler<EventArgs> SurfaceRefreshed;
		public event EventHandler<EventArgs> Activated;
		public event EventHandler<EventArgs> Split2;
		public event EventHandler<EventArgs> Merged;
		public event EventHandler<TooltipEventArgs> PathChanged;

		private double IndexTextSize {
			get { return ContentLoaders.RowHeight / 5; }
		}

		private double ValueTextSize {
			get { return ContentLoaders.RowHeight / 3; }
		}

		private double NameTextSize {
			get { return ContentLoaders.RowHeight / 5; }
		}

		private double BorderHeight {
			get { return 2.0; }
		}

		private Effect CurrentEffect {
			get {
				if (currentEffect == null)
					currentEffect = ContentLoaders.DefaultEffect.Clone();
				return currentEffect;
			}
			set {
				currentEffect = value.Clone();
				currentEffect.Fill.Color = Brush2.Shades(currentEffect.Fill.Color)[1];
			}
		}

		private Effect PendingEffect {
			get {
				if (pendingEffect == null)
					pendingEffect = ContentLoaders.DefaultPendingEffect.Clone();
				return pendingEffect;
			}
			set {
				pendingEffect = value.Clone();
				pendingEffect.Fill.Color = Brush2.Shades(pendingEffect.Fill.Color)[1];
			}
		}

		public PageView(PageItem pageItem, PageContext context, object pgpp) : base(pgpp)
		{
			this.eventLog = new EventLog();
			this.owner = pgpp;

			this.item = pageItem;
			this.pageContext = context;
		}

		public void Initialize() {
			layout = new PageLayout();
			this.DebugName = "gfh";

			HeaderSpec options = new HeaderSpec() { Quality = highQuality ? RenderQuality.High : RenderQuality.Normal };
			((IDirtyState)options).IsDirty = true;
			card = new CardView(options, owner);
			card.BuildLayers();
			card.DebugName = "bfdn";

			indexLabel = new ShadowedTextLabel(owner);
			indexLabel.DebugName = "qhlm";
			UpdateNameLabel();
			indexLabel.ApplyConstraint(LabelStyle.Center);
			indexLabel.SetGravity(TextAlignment.Start);
			indexLabel.SetFontStyle(Alignment2.LowerThird);

			valueLabel = new ShadowedTextLabel(owner);
			valueLabel.DebugName = "rbmm";
			if ((this.item.Format == MediaKind.Duration) || (this.item.Format == MediaKind.DurationTotal))
				valueLabel.Text = TimeSpan.FromMilliseconds((double)this.item.Value).ToString(@"hh\:mm\:ss");
			else if ((this.item.Format == MediaKind.Percent) || (this.item.Format == MediaKind.PercentTotal))
				valueLabel.Text = string.Format("{0}%", this.item.Value.ToString("#0.00"));
			else
				valueLabel.Text = this.item.Value.ToString();
			valueLabel.ApplyConstraint(LabelStyle.Center);
			valueLabel.SetGravity(TextAlignment.Start);
			valueLabel.SetFontStyle(Alignment2.Top);

			nameLabel = new ShadowedTextLabel(owner);
			nameLabel.DebugName = "pnlm";
			nameLabel.Text = this.Item.Name;
			nameLabel.ApplyConstraint(LabelStyle.Center);
			nameLabel.SetGravity(TextAlignment.Start);
			nameLabel.SetFontStyle(Alignment2.Bottom);

			border = new BorderedFrame(owner);
			border.DebugName = "cm";
			border.SetStrokeWidth(1.0);
			border.Enabled = false;

			AddChild(card);
			AddChild(indexLabel);
			AddChild(valueLabel);
			AddChild(nameLabel);
			AddChild(border);

			AssignZOrder();
			OnResize();
			UpdateImage();
			Subscribe();
		}

		public IDocumentContext Context
		{
			get { return pageContext; }
		}

		public IDocumentItem Item
		{
			get { return item; }
		}

		public void UpdateImage() {
			card.ApplyState(true, false, false, true, string.Format("{0}.png", (Item.IsFolder ? "cfdn" : "dcdn")));
		}

		public void ApplyState() {
			Brush2 shade = Brush2.Shades(CurrentEffect.Fill.Color)[0];

			if (Item.IsHighlighted) {
				SetBackgroundColor2(shade, 0.9 + CurrentEffect.Opacity * 0.1);

				indexLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
				valueLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
				nameLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
			} else {
				Brush2 background = CurrentEffect.Fill.Color;
				SetBackgroundColor2(background, 0.9 + CurrentEffect.Opacity * 0.1);

				indexLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
				valueLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
				nameLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
			}
			border.SetStrokeColor(shade, 1.0);
			border.SetFillColor(shade, 1.0);
			border.Speed = CurrentEffect.Opacity;
		}

		public void SetCurrentState(Effect effect, bool apply, bool animate) {
			CurrentEffect = effect;
			if (apply)
				ApplyState();
		}

		public void SetPendingState(Effect effect, bool apply, bool animate) {
			PendingEffect = effect;
			if (apply)
				ApplyState();
		}

		public override void OnResize() {
			base.OnResize();

			indexLabel.SetTextSize(IndexTextSize);
			valueLabel.SetTextSize(ValueTextSize);
			nameLabel.SetTextSize(NameTextSize);

			card.OnResize();
			LayoutAll();

			if (editing) {
				cancelButton.OnResize();
				confirmButton.OnResize();
				nameEditor.SetTextSize2(NameTextSize);
				LayoutEditor();
			}
		}

		public void RefreshSurfaces() {
			card.LayoutDescription();
			if (cancelButton != null)
				cancelButton.LayoutDescription();
			if (confirmButton != null)
				confirmButton.LayoutDescription();
		}

		public void OnLoad() {}

		public void Start() {}

		public void Stop() {}

		public void Pause() {}

		public Bounds SelectedItem {
			get {
				Bounds selection = null;
				if (editing && nameEditor.IsPassword)
					selection = nameEditor.Selection;
				return selection;
			}
		}

		public override void Refresh() {
			base.Refresh();
			card.Refresh();
			if (editing) {
				cancelButton.Refresh();
				confirmButton.Refresh();
			}
		}

		public void LayoutPanels(double width) {
			layout.Width = width;
			SetSize(layout.Width, ContentLoaders.RowHeight);

			if (!editing) {
				card.SetBounds(0.0, 0.0, ContentLoaders.RowHeight, ContentLoaders.RowHeight);

				double textHeight = (layout.IndexSize.Width > 0.0 ? layout.IndexSize.Height : 0.0) + (layout.ValueSize.Width > 0.0 ? layout.ValueSize.Height : 0.0) + (layout.NameSize.Width > 0.0 ? layout.NameSize.Height : 0.0);
				if (textHeight > ContentLoaders.RowHeight)
					textHeight = ContentLoaders.RowHeight;
				double top = (ContentLoaders.RowHeight - textHeight) / 2.0;
				top = PlaceLabel(indexLabel, top, layout.IndexSize, layout.Width);
				top = PlaceLabel(valueLabel, top, layout.ValueSize, layout.Width);
				top = PlaceLabel(nameLabel, top, layout.NameSize, layout.Width);
			} else {
				LayoutEditor();
			}
			border.SetBounds(0.0, ContentLoaders.RowHeight - BorderHeight, layout.Width, BorderHeight);
		}

		public double RequiredWidth {
			get {
				return ContentLoaders.RowHeight + layout.MaxTextWidth;
			}
		}

		public void LayoutAll() {
			MeasureLabels();

			double width = Context.MinimumWidth;

			if (RequiredWidth > Context.MinimumWidth)
				width = RequiredWidth;

			LayoutPanels(width);
		}

		public void UpdateNameLabel()
		{
			indexLabel.Text = (Item.Index + 1).ToString();
		}

		public void RefreshPath()
		{
			nameLabel.Text = this.Item.Name;
			MeasureName();
			LayoutPanels(layout.Width);
		}

		private void Subscribe() {
			UpdateItem(CommandKind.Tap);
			UpdateItem(CommandKind.LongPress);

			SingleTapped += OnTapped;
			eventLog.Register("ffh");
			LongPressed += OnLongPressed;
			eventLog.Register("hfh");
			card.SingleTapped += OnCardTapped;
			eventLog.Register("mrpp");
		}

		private void Unsubscribe() {
			SingleTapped -= OnTapped;
			eventLog.Unregister("ffh");
			LongPressed -= OnLongPressed;
			eventLog.Unregister("hfh");
			card.SingleTapped -= OnCardTapped;
			eventLog.Unregister("mrpp");
			if (cancelButton != null)
				UnsubscribeCancel();
			if (confirmButton != null)
				UnsubscribeConfirm();
		}

		private void SubscribeCancel() {
			cancelButton.SingleTapped += OnCancel;
			eventLog.Register("mpp");
		}

		private void UnsubscribeCancel() {
			cancelButton.SingleTapped -= OnCancel;
			eventLog.Unregister("mpp");
		}

		private void SubscribeConfirm() {
			confirmButton.SingleTapped += OnConfirm;
			eventLog.Register("hpp");
		}

		private void UnsubscribeConfirm() {
			confirmButton.SingleTapped -= OnConfirm;
			eventLog.Unregister("hpp");
		}

		private void OnCardTapped(object sender, EventArgs args) {
			if (SurfaceRefreshed != null)
				SurfaceRefreshed(this, new EventArgs());
		}

		private void OnTapped(object sender, EventArgs args) {
			if (Activated != null)
				Activated(this, new EventArgs());
		}

		private void OnLongPressed(object sender, EventArgs args) {
			BeginEdit();
			if (Split2 != null)
				Split2(this, new EventArgs());
		}

		private void OnConfirm(object sender, EventArgs args) {
			Item.Name = nameEditor.Text;
			EndEdit();
			nameLabel.Text = Item.Name;
			MeasureName();
			LayoutPanels(layout.Width);
			if (PathChanged != null)
				PathChanged(this, new TooltipEventArgs(Item.Name));
		}

		private void OnCancel(object sender, EventArgs args) {
			EndEdit();
			if (Merged != null)
				Merged(this, new EventArgs());
		}

		private void AssignZOrder() {
			card.ZIndex = 2;
			indexLabel.ZIndex = 3;
			valueLabel.ZIndex = 4;
			nameLabel.ZIndex = 5;
			border.ZIndex = 6;
		}

		private void BeginEdit() {
			if (!editing) {
				editing = true;

				cancelButton = new CardView("bflp.png", null, HandleKind.ClampToEdge, false, owner);
				cancelButton.BuildLayers();
				cancelButton.DebugName = "npp";
				cancelButton.SetTopBadge(HandleStyle.Cancel);
				AddChild(cancelButton);

				confirmButton = new CardView("bflp.png", null, HandleKind.ClampToEdge, false, owner);
				confirmButton.BuildLayers();
				confirmButton.DebugName = "gpp";
				confirmButton.SetTopBadge(HandleStyle.Confirm);
				AddChild(confirmButton);

				nameEditor = new TextInputField(owner);
				nameEditor.DebugName = "lnlm";
				nameEditor.Multiline = false;
				nameEditor.Text = Item.Name;
				nameEditor.SetTextColor4(NamedColor.Black);
				nameEditor.SetBackground(NamedColor.White);
				nameEditor.ApplyConstraint(LabelStyle.Left);
				nameEditor.SetGravity(TextAlignment.Start);
				nameEditor.Enabled = true;
				nameEditor.ReadOnly = false;
				nameEditor.State = NodeState.Visible;
				AddChild(nameEditor);

				card.State = NodeState.Hidden;
				indexLabel.State = NodeState.Hidden;
				valueLabel.State = NodeState.Hidden;
				nameLabel.State = NodeState.Hidden;

				LayoutEditor();
				SubscribeCancel();
				SubscribeConfirm();
			}
		}

		private void EndEdit() {
			if (editing) {
				UnsubscribeCancel();
				UnsubscribeConfirm();

				RemoveChild(cancelButton);
				cancelButton.Dispose();
				cancelButton = null;

				RemoveChild(confirmButton);
				confirmButton.Dispose();
				confirmButton = null;

				RemoveChild(nameEditor);
				nameEditor.Dispose();
				nameEditor = null;

				card.State = NodeState.Visible;
				indexLabel.State = NodeState.Visible;
				valueLabel.State = NodeState.Visible;
				nameLabel.State = NodeState.Visible;

				editing = false;
			}
		}

		private void LayoutEditor() {
			cancelButton.SetPosition(0.0, 0.0);
			confirmButton.SetPosition(ContentLoaders.RowHeight, 0.0);
			double editorWidth = layout.Width - ContentLoaders.RowHeight * 2;
			nameEditor.SetBounds(ContentLoaders.RowHeight * 2, 0.0, editorWidth < 0.0 ? 0.0 : editorWidth, ContentLoaders.RowHeight);
		}

		private void MeasureLabels() {
			layout.IndexSize = indexLabel.MeasureText(indexLabel.Text, double.MaxValue, IndexTextSize * 2.0);
			layout.ValueSize = valueLabel.MeasureText(valueLabel.Text, double.MaxValue, ValueTextSize * 2.0);
			MeasureName();
		}

		private void MeasureName() {
			layout.NameSize = nameLabel.MeasureText(nameLabel.Text, double.MaxValue, NameTextSize * 2.0);
		}

		private double PlaceLabel(HybridViewBase label, double top, Size size, double width) {
			double next = top;
			if (size.Width > 0.0) {
				label.State = NodeState.Visible;
				label.SetBounds(ContentLoaders.RowHeight, top, width - ContentLoaders.RowHeight, size.Height);
				next += size.Height;
			} else {
				label.State = NodeState.Hidden;
			}
			return next;
		}

		protected override void Dispose(bool disposing) {
			if (disposed)
				return;

			if (disposing) {
				Unsubscribe();
				ConsoleLogger.Debug(eventLog.Dump());

				RemoveChild(card);
				card.Dispose();
				RemoveChild(indexLabel);
				indexLabel.Dispose();
				RemoveChild(valueLabel);
				valueLabel.Dispose();
				RemoveChild(nameLabel);
				nameLabel.Dispose();
				RemoveChild(border);
				border.Dispose();

				if (cancelButton != null) {
					RemoveChild(cancelButton);
					cancelButton.Dispose();
				}
				if (confirmButton != null) {
					RemoveChild(confirmButton);
					confirmButton.Dispose();
				}
				if (nameEditor != null) {
					RemoveChild(nameEditor);
					nameEditor.Dispose();
				}
			}
			disposed = true;
			base.Dispose(disposing);
		}

		private class PageLayout
		{
			public Size IndexSize;
			public Size ValueSize;
			public Size NameSize;
			public double Width;

			public double MaxTextWidth {
				get {
					return Math.Max(Math.Max(ValueSize.Width, IndexSize.Width), NameSize.Width);
				}
			}

			public PageLayout() {
				IndexSize = new Size();
				ValueSize = new Size();
				NameSize = new Size();
			}
		}
	}
}
