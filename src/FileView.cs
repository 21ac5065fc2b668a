using System;

namespace DalraVel
{
	public class FileView : ContainerFrame, IPaneContent, ITimelineHost, IDisposable
	{
		private EventLog eventLog;
		private object owner;
		private FileItem file;
		private FileContext fileContext;
		private FileLayout layout;
		private bool highQuality;

		private CardView card;
		private ShadowedTextLabel folderLabel;
		private ShadowedTextLabel fileNameLabel;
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

		private double FolderTextSize {
			get { return ContentLoaders.RowHeight / 5; }
		}

		private double FileNameTextSize {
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

		public FileView(FileItem fileItem, FileContext context, object pgpp) : base(pgpp)
		{
			this.eventLog = new EventLog();
			this.owner = pgpp;

			this.file = fileItem;
			this.fileContext = context;
		}

		public void Initialize() {
			layout = new FileLayout();
			this.DebugName = "hgfn:" + file.Path;

			HeaderSpec options = new HeaderSpec() { Quality = highQuality ? RenderQuality.High : RenderQuality.Normal };
			((IDirtyState)options).IsDirty = true;
			card = new CardView(options, owner);
			card.BuildLayers();
			card.DebugName = "bfdn";

			folderLabel = new ShadowedTextLabel(owner);
			folderLabel.DebugName = "cdn";
			folderLabel.Text = System.IO.Path.GetDirectoryName(file.Path);
			folderLabel.ApplyConstraint(LabelStyle.Left);
			folderLabel.SetGravity(TextAlignment.Start);
			folderLabel.SetFontStyle(Alignment2.Top);

			fileNameLabel = new ShadowedTextLabel(owner);
			fileNameLabel.DebugName = "ddn";
			fileNameLabel.Text = System.IO.Path.GetFileName(file.Path);
			fileNameLabel.ApplyConstraint(LabelStyle.Left);
			fileNameLabel.SetGravity(TextAlignment.Start);
			fileNameLabel.SetFontStyle(Alignment2.Middle);

			nameLabel = new ShadowedTextLabel(owner);
			nameLabel.DebugName = "fdn";
			nameLabel.Text = this.Item.Name;
			nameLabel.ApplyConstraint(LabelStyle.Left);
			nameLabel.SetGravity(TextAlignment.Start);
			nameLabel.SetFontStyle(Alignment2.Bottom);

			border = new BorderedFrame(owner);
			border.DebugName = "cm";
			border.SetStrokeWidth(1.0);
			border.Enabled = false;

			AddChild(card);
			AddChild(folderLabel);
			AddChild(fileNameLabel);
			AddChild(nameLabel);
			AddChild(border);

			AssignZOrder();
			OnResize();
			UpdateImage();
			Subscribe();
		}

		public IDocumentContext Context
		{
			get { return fileContext; }
		}

		public IDocumentItem Item
		{
			get { return file; }
		}

		public Bounds SelectedItem {
			get {
				Bounds selection = null;
				if (editing && nameEditor.IsPassword)
					selection = nameEditor.Selection;
				return selection;
			}
		}

		public void LayoutPanels(double width) {
			layout.Width = width;
			SetSize(layout.Width, ContentLoaders.RowHeight);

			if (!editing) {
				card.SetBounds(0.0, 0.0, ContentLoaders.RowHeight, ContentLoaders.RowHeight);

				double textHeight = (layout.FileNameSize.Width > 0.0 ? layout.FileNameSize.Height : 0.0) + (layout.FolderSize.Width > 0.0 ? layout.FolderSize.Height : 0.0) + (layout.NameSize.Width > 0.0 ? layout.NameSize.Height : 0.0);
				if (textHeight > ContentLoaders.RowHeight)
					textHeight = ContentLoaders.RowHeight;
				double top = (ContentLoaders.RowHeight - textHeight) / 2.0;
				top = PlaceLabel(folderLabel, top, layout.FolderSize, layout.Width);
				top = PlaceLabel(fileNameLabel, top, layout.FileNameSize, layout.Width);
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

		public override void OnResize() {
			base.OnResize();

			folderLabel.SetTextSize(FolderTextSize);
			fileNameLabel.SetTextSize(FileNameTextSize);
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

		public void UpdateImage() {
			card.ApplyState(true, false, false, true, string.Format("{0}.png", (Item.IsFolder ? "cfdn" : "dcdn")));
		}

		public void ApplyState() {
			Brush2 shade = Brush2.Shades(CurrentEffect.Fill.Color)[0];

			if (Item.IsHighlighted) {
				SetBackgroundColor2(shade, 0.9 + CurrentEffect.Opacity * 0.1);

				folderLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
				fileNameLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
				nameLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
			} else {
				Brush2 background = CurrentEffect.Fill.Color;
				SetBackgroundColor2(background, 0.9 + CurrentEffect.Opacity * 0.1);

				folderLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
				fileNameLabel.SetTextColor(ColorConverter.GetColor(NamedColor.White));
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

		public override void Refresh() {
			base.Refresh();
			card.Refresh();
			if (editing) {
				cancelButton.Refresh();
				confirmButton.Refresh();
			}
		}

		public void SetPath(ContentSource source)
		{
			nameLabel.Text = ((IDocumentItem)source).Name;
			MeasureName();
			LayoutPanels(layout.Width);
		}

		private void Subscribe() {
			UpdateItem(CommandKind.Tap);
			UpdateItem(CommandKind.LongPress);

			SingleTapped += OnTapped;
			eventLog.Register("bdfn");
			LongPressed += OnLongPressed;
			eventLog.Register("rdfn");
			card.SingleTapped += OnCardTapped;
			eventLog.Register("mrpp");
		}

		private void Unsubscribe() {
			SingleTapped -= OnTapped;
			eventLog.Unregister("bdfn");
			LongPressed -= OnLongPressed;
			eventLog.Unregister("rdfn");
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
			folderLabel.ZIndex = 3;
			fileNameLabel.ZIndex = 4;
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
				folderLabel.State = NodeState.Hidden;
				fileNameLabel.State = NodeState.Hidden;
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
				folderLabel.State = NodeState.Visible;
				fileNameLabel.State = NodeState.Visible;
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
			layout.FolderSize = folderLabel.MeasureText(folderLabel.Text, double.MaxValue, FolderTextSize * 2.0);
			layout.FileNameSize = fileNameLabel.MeasureText(fileNameLabel.Text, double.MaxValue, FileNameTextSize * 2.0);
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
				RemoveChild(folderLabel);
				folderLabel.Dispose();
				RemoveChild(fileNameLabel);
				fileNameLabel.Dispose();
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

		private class FileLayout
		{
			public Size FolderSize;
			public Size FileNameSize;
			public Size NameSize;
			public double Width;

			public double MaxTextWidth {
				get {
					return Math.Max(Math.Max(FileNameSize.Width, FolderSize.Width), NameSize.Width);
				}
			}

			public FileLayout() {
				FolderSize = new Size();
				FileNameSize = new Size();
				NameSize = new Size();
			}
		}
	}
}
