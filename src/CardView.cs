/*
 * A square tile control is built from layered children: a bordered frame for fill and stroke, an
 * image, a highlight frame, a name label at the top and a translated description at the bottom. A
 * chip, top and bottom badges, a rank icon and a busy indicator are created and disposed on
 * demand. The constructors only store settings, so BuildLayers must run before any member that
 * touches the children. Colours come from press and release Effects, falling back to cloned
 * defaults, tinted by a colour index taken from the options source or from fallbackIndex.
 * Unselected folder and transparent tiles, and all blank tiles, keep a transparent frame.
 */
using System;
using System.Collections.Generic;

namespace DalraVel {
	public class CardView : ContainerFrame {

		private object context;

		/// <summary>
		/// Optional options object; when set it supplies the colour index, dimmed and hidden flags,
		/// chip, tooltip and rank, mostly read through an IDirtyState cast.
		/// </summary>
		private ISurfaceOptions source;

		private string imageName;

		private string labelText;

		private bool isBlank;

		private bool isTransparent;

		private HandleKind kind;

		private bool isSelected;

		private bool isDisabled;

		/// <summary>
		/// Set from PressTile's compact argument; makes CornerRadius an either-or value.
		/// </summary>
		private bool roundPressed;

		private bool showChip;

		private HandleStyle topBadge;

		private NodeState initialState;

		/// <summary>
		/// Recorded by PositionHighlight and read by UpdateHighlightColors to pick the first or
		/// second highlight colour and decide whether to fill.
		/// </summary>
		private bool highlightPrimary;

		private NodeState highlightState;

		private BorderedFrame frame;

		private ImageCell image;

		private ImageCell chip;

		private ImageCell topBadgeImage;

		private ImageCell bottomBadgeImage;

		private ImageCell rankImage;

		private ShadowedTextLabel label;

		private ShadowedTextLabel description;

		private BorderedFrame highlight;

		private BusyIndicator busyIndicator;

		/// <summary>
		/// Null means the default press effect from ContentLoaders is used.
		/// </summary>
		private Effect pressEffect;

		private Effect releaseEffect;

		/// <summary>
		/// Colour index used only while no source is set.
		/// </summary>
		public int fallbackIndex;

		/// <summary>
		/// Read only by UpdateDescriptionColors for folder tiles, where it swaps the light and dark
		/// theme colours.
		/// </summary>
		public bool isFlipped;

		public ItemState rank;

		private bool disposed;

		private string ImageKey {
			get {
				// Removes every ".png" occurrence, so "star.png" gives "star"; LayoutDescription
				// translates this key.
				return imageName.Replace(".png", "");
			}
		}

		private double TextSize {
			get {
				// One fifth of the tile side, so a 100 tile uses text size 20.
				return TileSize / 5;
			}
		}

		private Effect PressEffect {
			get {
				// Returns a fresh clone on each read so callers may change its fill without
				// touching the stored effect; when the source is dimmed, the fill becomes shade 1
				// of the original colour. The setter only stores the effect and recolours nothing.
				Effect effect;
				if (pressEffect == null)
					effect = ContentLoaders.DefaultPressEffect.Clone();
				else
					effect = pressEffect.Clone();

				if (source != null && ((IDirtyState)source).IsDimmed)
					effect.Fill.Color = Brush2.Shades(effect.Fill.Color)[1];
				return effect;
			}
			set {
				pressEffect = value;
			}
		}

		private Effect ReleaseEffect {
			get {
				// Same cloning and dimming as PressEffect, applied to the effect that drives the
				// stroke.
				Effect effect;
				if (releaseEffect == null)
					effect = ContentLoaders.DefaultReleaseEffect.Clone();
				else
					effect = releaseEffect.Clone();

				if (source != null && ((IDirtyState)source).IsDimmed)
					effect.Fill.Color = Brush2.Shades(effect.Fill.Color)[1];
				return effect;
			}
			set {
				releaseEffect = value;
			}
		}

		private int ColorIndex {
			get {
				if (source != null)
					return ((IDirtyState)source).ColorIndex;
				return fallbackIndex;
			}
		}

		private double TileSize {
			get {
				// Any kind other than Large or Medium, Folder included, gets the small tile size.
				return kind == HandleKind.Large ? ContentLoaders.LargeTileSize : kind == HandleKind.Medium ? ContentLoaders.MediumTileSize : ContentLoaders.SmallTileSize;
			}
		}

		private double CornerRadius {
			get {
				// Scaled press weight times CornerUnit. When roundPressed is set, the result
				// becomes binary: with CornerUnit 8, a computed 2 becomes 8 and a computed 6
				// becomes 0.
				double radius = ContentLoaders.Scale(PressEffect.Weight) * ContentLoaders.CornerUnit;
				if (roundPressed)
					radius = radius < ContentLoaders.CornerUnit / 2 ? ContentLoaders.CornerUnit : 0;
				return radius;
			}
		}

		private double StrokeWidth {
			get {
				return ContentLoaders.Scale(ReleaseEffect.Weight) * ContentLoaders.StrokeUnit;
			}
		}

		public string LabelText {
			get {
				return label.Text;
			}
			set {
				// Null, empty or "0" display as nothing; the label is then re-laid out because its
				// measured width changes. Needs BuildLayers to have created the label.
				string text = NormalizeLabel(value);
				label.Text = text;
				LayoutName();
			}
		}

		public override string Tooltip {
			get {
				return base.Tooltip;
			}
			set {
				base.Tooltip = value;
				// Mirrors the tooltip onto the image, so it can only be set once BuildLayers has
				// created the image.
				image.Tooltip = value;
			}
		}

		/// <summary>
		/// Shared shadow opacity for both label and description.
		/// </summary>
		private double shadowOpacity = 0.9;

		public CardView(object parent) :
			base(parent) {

		}

		/// <summary>
		/// Not disabled, not selected, Normal state, no chip, no badge and not transparent.
		/// </summary>
		public CardView(string imageName, string labelText, HandleKind kind, bool blank, object parent) :
			this(imageName, labelText, false, false, NodeState.Normal, false, HandleStyle.None, kind, blank, false, parent) {

		}

		/// <summary>
		/// Every setting is read from options, most through IDirtyState, so options must implement
		/// that interface or the cast throws. source is only assigned after the chained constructor
		/// has finished.
		/// </summary>
		public CardView(ISurfaceOptions options, object parent) :
			this(((IDirtyState)options).ImageName, options.Label, options.IsDisabled, options.IsSelected, ((IDirtyState)options).State, ((IDirtyState)options).ShowChip, options.Badge, ((IDirtyState)options).HandleKind, ((IDirtyState)options).IsBlank, ((IDirtyState)options).IsTransparent, parent) {
			source = options;
		}

		public CardView(string imageName, string labelText, bool disabled, bool selected, NodeState state, bool chipVisible, HandleStyle badge, HandleKind kind, bool blank, bool transparent, object parent) :
			base(parent) {
			// Kept as the context handed to every child created later.
			context = parent;
			this.imageName = imageName;
			isBlank = blank;
			isTransparent = transparent;
			this.kind = kind;
			isSelected = selected;
			isDisabled = disabled;
			this.labelText = labelText;
			showChip = chipVisible;
			topBadge = badge;
			initialState = state;
		}

		/// <summary>
		/// Sizes the tile to TileSize, then creates and adds the frame, image, highlight, label and
		/// description in that order; optional children are added later, after these.
		/// </summary>
		public void BuildLayers() {
			double size = TileSize;
			Width = size;
			Height = size;
			frame = new BorderedFrame(context);
			frame.DebugName = "rn";
			frame.Enabled = false;
			frame.SetBounds(0, 0, size, size);
			image = new ImageCell(context);
			image.DebugName = "rbh";
			image.SetBounds(0, 0, size, size);
			label = new ShadowedTextLabel(context);
			label.ShadowEnabled = true;
			label.DebugName = "fbmm";
			label.SetBounds(0, 0, size, size);
			label.Text = NormalizeLabel(labelText);
			label.SetGravity(TextAlignment.Center);
			description = new ShadowedTextLabel(context);
			description.ShadowEnabled = true;
			description.DebugName = "dbmm";
			description.SetBounds(0, 0, size, size);
			description.SetGravity(TextAlignment.Center);
			highlight = new BorderedFrame(context);
			highlight.DebugName = "cdhn";
			AddChild(frame);
			AddChild(image);
			AddChild(highlight);
			AddChild(label);
			AddChild(description);
			// Colouring runs only after all five base children exist, because ApplyState and the
			// Update methods touch frame, image, label and description; ApplyState also loads
			// imageName here.
			ApplyFrameColors();
			ApplyState(true, isSelected, isDisabled, true, imageName);
			UpdateLabelColors();
			UpdateDescriptionColors();
			SetChipVisible(showChip);
			SetTopBadge(topBadge);
			LayoutName();
			LayoutDescription();
			// The initial state is applied only after the layout steps above have run.
			State = initialState;
			List<CommandKind> commands = new List<CommandKind>();
			commands.Add(CommandKind.Tap);
			commands.Add(CommandKind.DoubleTap);
			commands.Add(CommandKind.LongPress);
			UpdateAll(commands);
			// Tooltip and rank badge exist only for tiles built from options.
			if (source != null) {
				Tooltip = ((IDirtyState)source).Description;
				rank = ((IDirtyState)source).Rank;
				UpdateRankBadge();
			}
		}

		/// <summary>
		/// Records the selection and disabled flags, keeps the current imageName when name is null
		/// or empty, and recolours only when updateColor is set.
		/// </summary>
		public void ApplyState(bool updateColor, bool selected, bool disabled, bool updateImage, string name) {
			if (!string.IsNullOrEmpty(name))
				imageName = name;
			isSelected = selected;
			isDisabled = disabled;
			if (updateColor) {
				// Blank beats selected, and selected beats folder and transparent: a selected
				// folder gets "Selected", a blank selected tile gets "NoColour".
				string design = isBlank ? "NoColour" : isSelected ? "Selected" : kind == HandleKind.Folder ? "NoColour" : isTransparent ? "NoColour" : "ElementVisual";
				if (design == "NoColour") {
					frame.SetStrokeColor(NamedColor.Transparent);
					frame.SetFillColor(NamedColor.Transparent);
				} else if (design == "ElementVisual") {
					// The fill is tinted by the tile's colour index, while the stroke always uses
					// tint index 0.
					frame.SetFillColor(ContentLoaders.Tint(PressEffect.Fill.Color, ColorIndex), PressEffect.Opacity);
					double radius = CornerRadius;
					frame.SetCornerRadius(radius, radius);
					frame.SetStrokeColor(ContentLoaders.Tint(ReleaseEffect.Fill.Color, 0), ReleaseEffect.Opacity);
					frame.SetStrokeWidth(StrokeWidth);
				} else if (design == "Selected") {
					ApplySelectionColors();
				}
				// Disabled tiles run the image at speed 0.3 instead of 1.
				image.Speed = !disabled ? 1 : 0.3;
				UpdateDescriptionColors();
			}
			if (updateImage)
				image.LoadImage(name);
		}

		/// <summary>
		/// Does nothing without a source; writes the flag back to the source, so the chip stays
		/// shown only while the source wants it and it is not hidden.
		/// </summary>
		public void SetHidden(bool hide) {
			if (source != null) {
				((IDirtyState)source).IsHidden = hide;
				RefreshBadge();
			}
		}

		public void RefreshBadge() {
			if (source != null)
				SetChipVisible(((IDirtyState)source).ShowChip && !((IDirtyState)source).IsHidden);
		}

		/// <summary>
		/// Creates the chip at most once and disposes it when hidden; repeating the current
		/// visibility does nothing.
		/// </summary>
		public void SetChipVisible(bool visible) {
			if (visible && chip == null) {
				chip = new ImageCell(context, ContentLoaders.IconPath(FormatSpec.Chip.ToString()));
				chip.ApplySource();
				chip.DebugName = "fcgn";
				AddChild(chip);
			}
			if (!visible && chip != null) {
				RemoveChild(chip);
				chip.Dispose();
				chip = null;
			}
		}

		/// <summary>
		/// The icon path comes from the enum name; an existing cell is reused by reloading the
		/// icon, and None removes and disposes it.
		/// </summary>
		public void SetTopBadge(HandleStyle badge) {
			if (badge != HandleStyle.None) {
				string iconUri = ContentLoaders.IconPath(badge.ToString());
				if (topBadgeImage == null) {
					topBadgeImage = new ImageCell(context, iconUri, TileSize, TileSize);
					topBadgeImage.ApplySource();
					topBadgeImage.DebugName = "mrdm";
					AddChild(topBadgeImage);
				} else {
					topBadgeImage.LoadImage(iconUri);
				}
			}
			if (badge == HandleStyle.None && topBadgeImage != null) {
				RemoveChild(topBadgeImage);
				topBadgeImage.Dispose();
				topBadgeImage = null;
			}
		}

		/// <summary>
		/// Same lifecycle as SetTopBadge, for the bottom badge cell.
		/// </summary>
		public void SetBottomBadge(HandleStyle badge) {
			if (badge != HandleStyle.None) {
				string iconUri = ContentLoaders.IconPath(badge.ToString());
				if (bottomBadgeImage == null) {
					bottomBadgeImage = new ImageCell(context, iconUri, TileSize, TileSize);
					bottomBadgeImage.ApplySource();
					bottomBadgeImage.DebugName = "lrdm";
					AddChild(bottomBadgeImage);
				} else {
					bottomBadgeImage.LoadImage(iconUri);
				}
			}
			if (badge == HandleStyle.None && bottomBadgeImage != null) {
				RemoveChild(bottomBadgeImage);
				bottomBadgeImage.Dispose();
				bottomBadgeImage = null;
			}
		}

		/// <summary>
		/// Non-folder tiles use the contrast of the press fill and folders use white; nothing
		/// happens while no indicator exists.
		/// </summary>
		private void UpdateBusyTint() {
			if (busyIndicator != null) {
				if (kind != HandleKind.Folder)
					busyIndicator.SetTint(ContentLoaders.Tint(Brush2.Contrast(PressEffect.Fill.Color), 0));
				else
					busyIndicator.SetTint(ColorConverter.GetColor(NamedColor.White));
			}
		}

		/// <summary>
		/// Leaves the frame colours untouched.
		/// </summary>
		public void ResetVisuals() {
			UpdateHighlightColors();
			UpdateLabelColors();
			UpdateDescriptionColors();
		}

		/// <summary>
		/// Disables input and shows a busy indicator, creating it on first use. Deselect disposes
		/// it, so the next Select creates a new one.
		/// </summary>
		public void Select() {
			Enabled = false;
			if (busyIndicator == null) {
				busyIndicator = new BusyIndicator(context);
				busyIndicator.DebugName = "qhhn";
				LayoutBusyIndicator();
				UpdateBusyTint();
				AddChild(busyIndicator);
			}
			busyIndicator.IsVisible = true;
			busyIndicator.State = NodeState.Normal;
		}

		public void Deselect() {
			if (busyIndicator != null) {
				RemoveChild(busyIndicator);
				busyIndicator.Dispose();
				busyIndicator = null;
			}
			Enabled = true;
		}

		/// <summary>
		/// Maps target from the reference's coordinate space by scaling the reference's longest
		/// side to Width and centring its shorter side. With a 200x100 reference and Width 100:
		/// scale 0.5, offsetY 25, so a target at (20,40) sized 40x20 lands at (10,45) sized 20x10.
		/// </summary>
		public void PositionHighlight(Bounds target, Bounds reference, NodeState state, bool primary) {
			highlightState = state;
			highlightPrimary = primary;
			double longest = Math.Max(reference.Size.Height, reference.Size.Width);
			double scale = Width / longest;
			double offsetY = 0;
			double offsetX = 0;
			if (reference.Size.Height < reference.Size.Width)
				offsetY = (reference.Size.Width - reference.Size.Height) / 2 * scale;
			else if (reference.Size.Height > reference.Size.Width)
				offsetX = (reference.Size.Height - reference.Size.Width) / 2 * scale;
			highlight.SetBounds(offsetX + target.Location.X * scale, offsetY + target.Location.Y * scale, target.Size.Width * scale, target.Size.Height * scale);
			highlight.SetStrokeWidth(2);
			UpdateHighlightColors();
			// Re-shows a collapsed highlight after positioning it.
			if (highlight.State == NodeState.Collapsed)
				highlight.State = NodeState.Normal;
		}

		/// <summary>
		/// Collapses the highlight only when it is Normal; other states are left alone.
		/// </summary>
		public void ShowHighlight() {
			if (highlight.State == NodeState.Normal)
				highlight.State = NodeState.Collapsed;
		}

		/// <summary>
		/// Has an effect only on selected, non-blank tiles.
		/// </summary>
		public void ResetIcon() {
			ApplySelectionColors();
		}

		/// <summary>
		/// An attached effect becomes the press effect in non-compact mode.
		/// </summary>
		public override void OnAttach(Effect effect, bool animate) {
			base.OnAttach(effect, animate);
			PressTile(effect, false, animate);
		}

		/// <summary>
		/// For coloured tiles that are opaque or selected, the fill is first set at tint index 0,
		/// then ApplyState recolours it with the real index; passing "" keeps imageName, and false
		/// skips reloading the image.
		/// </summary>
		public void PressTile(Effect effect, bool compact, bool animate) {
			pressEffect = effect;
			roundPressed = compact;
			if (!isBlank && kind != HandleKind.Folder)
				if (!isTransparent || isSelected) {
					frame.SetFillColor(ContentLoaders.Tint(PressEffect.Fill.Color, 0), PressEffect.Opacity);
					double radius = CornerRadius;
					frame.SetCornerRadius(radius, radius);
					ApplyState(true, isSelected, isDisabled, false, "");
				}
			UpdateBusyTint();
			UpdateLabelColors();
			UpdateDescriptionColors();
		}

		/// <summary>
		/// Stores the release effect and updates only the stroke, or reapplies the full selection
		/// colours when the tile is selected.
		/// </summary>
		public override void OnDetach(Effect effect, bool animate) {
			base.OnDetach(effect, animate);
			releaseEffect = effect;
			if (!isBlank && kind != HandleKind.Folder)
				if (!isTransparent || isSelected)
					if (isSelected)
						ApplySelectionColors();
					else {
						frame.SetStrokeColor(ContentLoaders.Tint(ReleaseEffect.Fill.Color, 0), ReleaseEffect.Opacity);
						frame.SetStrokeWidth(StrokeWidth);
					}
		}

		private void UpdateLabelTextSize() {
			label.SetTextSize(TextSize);
		}

		private void UpdateDescriptionTextSize() {
			description.SetTextSize(TextSize);
		}

		/// <summary>
		/// The indicator takes 80% of the width and is centred: width 100 gives an 80 square at
		/// (10,10).
		/// </summary>
		private void LayoutBusyIndicator() {
			double size = Width;
			double inner = size * 0.8;
			busyIndicator.SetBounds((size - inner) / 2, (size - inner) / 2, inner, inner);
		}

		/// <summary>
		/// Snaps the tile back to its TileSize square and recolours, whatever size the base
		/// applied.
		/// </summary>
		public override void OnResize() {
			base.OnResize();
			Resize(TileSize, true);
		}

		public override void Refresh() {
			image.Refresh();
			if (chip != null)
				chip.Refresh();
			if (topBadgeImage != null)
				topBadgeImage.Refresh();
			if (bottomBadgeImage != null)
				bottomBadgeImage.Refresh();
			if (rankImage != null)
				rankImage.Refresh();
		}

		/// <summary>
		/// Every child is sized to size, but LayoutName and LayoutDescription still measure against
		/// TileSize.
		/// </summary>
		private void Resize(double size, bool relayout) {
			SetSize(size, size);
			if (State == NodeState.Collapsed)
				State = NodeState.Collapsed;
			frame.SetSize(size, size);
			image.SetSize(size, size);
			label.SetSize(size, size);
			LayoutName();
			LayoutDescription();
			// Frame colours are applied first, so the selection colours that follow override them
			// for selected tiles.
			if (relayout) {
				ApplyFrameColors();
				ApplySelectionColors();
			}
			if (chip != null)
				chip.SetSize(size, size);
			if (topBadgeImage != null)
				topBadgeImage.SetSize(size, size);
			if (bottomBadgeImage != null)
				bottomBadgeImage.SetSize(size, size);
			if (busyIndicator != null)
				LayoutBusyIndicator();
			if (rankImage != null)
				rankImage.SetSize(size, size);
		}

		public void ResizeWithLayout(bool relayout) {
			Resize(TileSize, relayout);
		}

		public void ResizeTo(double size) {
			Resize(size, true);
		}

		/// <summary>
		/// Measures within TileSize minus the shadow offset on both sides and centres at the top.
		/// With TileSize 100, shadow 2 and 40x20 text, the bounds are (28,0) sized 44x24; empty
		/// text gives a 4x4 box at x 48.
		/// </summary>
		public void LayoutName() {
			UpdateLabelTextSize();
			Size bounds = new Size(0, 0);
			if (!string.IsNullOrEmpty(label.Text))
				bounds = label.MeasureText(label.Text, TileSize - label.ShadowOffset * 2, double.MaxValue);
			Bounds rect = new Bounds((TileSize - bounds.Width - label.ShadowOffset * 2) / 2, 0, bounds.Width + label.ShadowOffset * 2, bounds.Height + label.ShadowOffset * 2);
			label.SetBounds(rect);
		}

		/// <summary>
		/// Text is the translated ImageKey, bottom-aligned using the label's shadow offset. With
		/// the numbers above, y is 100-20-4 = 76.
		/// </summary>
		public void LayoutDescription() {
			UpdateDescriptionTextSize();
			string text = ContentLoaders.Localizer.Translate(ImageKey);
			description.Text = text;
			Size op = new Size(0, 0);
			if (!string.IsNullOrEmpty(description.Text))
				op = description.MeasureText(description.Text, TileSize - label.ShadowOffset * 2, double.MaxValue);
			Bounds tm = new Bounds((TileSize - op.Width - label.ShadowOffset * 2) / 2, (TileSize - op.Height - label.ShadowOffset * 2) / 1, op.Width + label.ShadowOffset * 2, op.Height + label.ShadowOffset * 2);
			description.SetBounds(tm);
		}

		/// <summary>
		/// Removed when the setting is off or the rank is None; otherwise created once at the
		/// current Width and Height, and only reloaded afterwards.
		/// </summary>
		public void UpdateRankBadge() {
			if (!ContentLoaders.Settings.ShowRanks || rank == ItemState.None) {
				if (rankImage != null) {
					RemoveChild(rankImage);
					rankImage.Dispose();
					rankImage = null;
				}
			} else {
				string iconUri = ContentLoaders.RankIconPath(rank);
				if (rankImage == null) {
					rankImage = new ImageCell(context, iconUri);
					rankImage.ApplySource();
					rankImage.DebugName = "ggm";
					rankImage.SetBounds(0, 0, Width, Height);
					AddChild(rankImage);
				} else
					rankImage.LoadImage(iconUri);
			}
		}

		/// <summary>
		/// Ignores selection, so Resize follows it with ApplySelectionColors.
		/// </summary>
		private void ApplyFrameColors() {
			if (isBlank || kind == HandleKind.Folder || isTransparent) {
				frame.SetFillColor(NamedColor.Transparent);
				frame.SetStrokeColor(NamedColor.Transparent);
				return;
			}
			frame.SetStrokeColor(ContentLoaders.Tint(ReleaseEffect.Fill.Color, 0), ReleaseEffect.Opacity);
			frame.SetStrokeWidth(StrokeWidth);
			frame.SetFillColor(ContentLoaders.Tint(PressEffect.Fill.Color, ColorIndex), PressEffect.Opacity);
			double radius = CornerRadius;
			frame.SetCornerRadius(radius, radius);
		}

		/// <summary>
		/// Selected folders use theme accent shades, a quarter-unit corner and zero stroke width;
		/// other selected tiles fill with shade 0 and stroke with shade 1 of the press colour.
		/// </summary>
		private void ApplySelectionColors() {
			if (!isBlank && isSelected) {
				List<Brush2> shades;
				if (kind == HandleKind.Folder) {
					shades = Brush2.Shades(ContentLoaders.Theme.AccentColor);
					frame.SetFillColor(ContentLoaders.Tint(shades[0], ColorIndex));
					frame.SetCornerRadius(ContentLoaders.CornerUnit / 4, ContentLoaders.CornerUnit / 4);
					frame.SetStrokeColor(ContentLoaders.Tint(shades[1], 0), 1);
					frame.SetStrokeWidth(0);
					return;
				}
				shades = Brush2.Shades(PressEffect.Fill.Color);
				frame.SetFillColor(ContentLoaders.Tint(shades[0], ColorIndex), PressEffect.Opacity);
				double radius = CornerRadius;
				frame.SetCornerRadius(radius, radius);
				frame.SetStrokeColor(ContentLoaders.Tint(shades[1], 0), ReleaseEffect.Opacity);
				frame.SetStrokeWidth(StrokeWidth);
			}
		}

		private string NormalizeLabel(string visual) {
			// A label of "0" counts as empty.
			return string.IsNullOrEmpty(visual) || visual == "0" ? "" : visual;
		}

		/// <summary>
		/// When the highlight colours are missing, the method logs and returns, leaving the
		/// previous colours. The stroke uses 0.8 opacity, and the fill uses 0.5 only while
		/// highlightState is Normal.
		/// </summary>
		private void UpdateHighlightColors() {
			if (highlight != null) {
				List<Brush2> colors = ContentLoaders.HighlightColors;
				if (colors == null) {
					ConsoleLogger.Log("chlp == dfln");
					return;
				}
				highlight.SetStrokeColor(ContentLoaders.Tint(highlightPrimary ? colors[0] : colors[1], 0), 0.8);
				if (highlightState == NodeState.Normal) {
					highlight.SetFillColor(ContentLoaders.Tint(highlightPrimary ? colors[0] : colors[1], ColorIndex), 0.5);
				} else
					highlight.SetFillColor(NamedColor.Transparent);
			}
		}

		/// <summary>
		/// Non-folder tiles use the contrast of the press fill with that fill as shadow; folders
		/// pick the theme colour opposite the theme and leave the shadow unchanged.
		/// </summary>
		private void UpdateLabelColors() {
			if (label != null) {
				if (kind != HandleKind.Folder) {
					label.SetTextColor(ContentLoaders.Tint(Brush2.Contrast(PressEffect.Fill.Color), 0));
					Brush2 shadow = ContentLoaders.Tint(PressEffect.Fill.Color, 0);
					label.SetShadow(shadow, shadowOpacity);
				} else if (ContentLoaders.IsDarkTheme)
					label.SetTextColor(ContentLoaders.Tint(ContentLoaders.Theme.LightColor, 0));
				else
					label.SetTextColor(ContentLoaders.Tint(ContentLoaders.Theme.DarkColor, 0));
			}
		}

		/// <summary>
		/// For folders, the text is light on dark themes and dark otherwise, swapped when
		/// isFlipped. The shadow takes the opposite colour, or accent shade 0 when the tile is
		/// selected and not blank.
		/// </summary>
		private void UpdateDescriptionColors() {
			if (description != null) {
				if (kind != HandleKind.Folder) {
					description.SetTextColor(ContentLoaders.Tint(Brush2.Contrast(PressEffect.Fill.Color), 0));
					Brush2 it = ContentLoaders.Tint(PressEffect.Fill.Color, 0);
					description.SetShadow(it, shadowOpacity);
				} else {
					Brush2 shadowColor;
					if (!isBlank && isSelected)
						shadowColor = Brush2.Shades(ContentLoaders.Theme.AccentColor)[0];
					else if (ContentLoaders.IsDarkTheme)
						shadowColor = isFlipped ? ContentLoaders.Theme.LightColor : ContentLoaders.Theme.DarkColor;
					else
						shadowColor = isFlipped ? ContentLoaders.Theme.DarkColor : ContentLoaders.Theme.LightColor;
					if (ContentLoaders.IsDarkTheme)
						description.SetTextColor(ContentLoaders.Tint(isFlipped ? ContentLoaders.Theme.DarkColor : ContentLoaders.Theme.LightColor, 0));
					else
						description.SetTextColor(ContentLoaders.Tint(isFlipped ? ContentLoaders.Theme.LightColor : ContentLoaders.Theme.DarkColor, 0));
					Brush2 ml = ContentLoaders.Tint(shadowColor, 0);
					description.SetShadow(ml, shadowOpacity);
				}
			}
		}

		/// <summary>
		/// The flag makes repeated calls no-ops. Optional children are released only if present,
		/// while the five base children are assumed to exist from BuildLayers.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposed)
				return;
			if (disposing) {
				RemoveChild(image);
				image.Dispose();
				RemoveChild(frame);
				frame.Dispose();
				if (chip != null) {
					RemoveChild(chip);
					chip.Dispose();
				}
				if (topBadgeImage != null) {
					RemoveChild(topBadgeImage);
					topBadgeImage.Dispose();
				}
				if (bottomBadgeImage != null) {
					RemoveChild(bottomBadgeImage);
					bottomBadgeImage.Dispose();
				}
				if (rankImage != null) {
					RemoveChild(rankImage);
					rankImage.Dispose();
				}
				RemoveChild(label);
				label.Dispose();
				RemoveChild(description);
				description.Dispose();
				RemoveChild(highlight);
				highlight.Dispose();
				if (busyIndicator != null) {
					RemoveChild(busyIndicator);
					busyIndicator.Dispose();
				}
			}
			disposed = true;
			base.Dispose(disposing);
		}
	}
}
