using System;
using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// Draws the selection as retangle with individual color, size and padding
	/// </summary>
	public class ChartSeriesView : PlayerPanel, IDisposable
	{
		private EventLog eventLog;

		private string caption;
		private TextAlignment arrangement;

		private ResourceSlot slot;
		private PositionCalculator positionCalculator;

		private ContainerFrame background;
		private ImageCell media;
		private BusyIndicator badge;
		private HybridViewBase container;
		private List<TextLabel> textLines;

		private bool disposed;

		public event EventHandler<EventArgs> Pressed;
		public event EventHandler<EventArgs> Released;
		public event EventHandler<EventArgs> Moved;

		private double opacity = 1;
		/// <summary>
		/// A fifth of bcf, the tile edge set by ApplyPlacement; for example 200 gives 40.
		/// </summary>
		private double fontSize => ContentLoaders.bcf / 5;

		/// <summary>
		/// Builds nothing; Initialize must run before any member that reads Model, since Model
		/// reads slot.
		/// </summary>
		public ChartSeriesView ()
		{
		}

		/// <summary>
		/// slot must be set before anything reads Model, and positionCalculator before BuildShape,
		/// whose Relayout reads rgfm for the container ZIndex.
		/// </summary>
		public void Initialize(ResourceSlot resourceSlot)
		{
			eventLog = new EventLog();
			slot = resourceSlot;
			positionCalculator = new PositionCalculator(Model);
			BuildShape();

			RegisterEvents();
		}

		public override void ToggleAttachment(bool attach)
		{
			// Only a tile with gdbp set is ever detached; one without stays attached with a gray
			// background at 0.01 opacity, whatever attach says.
			if (attach || !Model.gdbp)
			{
				if (Model.gdbp)
					background.SetBackgroundColor3(ContentLoaders.flnp(Model));
				else
					background.SetBackgroundColor2(ColorConverter.GetColor(NamedColor.Gray), 0.01);

				if (Model.gdbp)
					background.Speed = opacity;

				// The IndexOf checks keep the container from being added twice or removed when
				// absent. Parent must be a ContainerFrame here, as TrackBinder.Attach sets it.
				if (ParentFrame.Children.IndexOf(container) < 0)
					ParentFrame.AddChild(container);
			}
			else
			{
				if (ParentFrame.Children.IndexOf(container) >= 0)
					ParentFrame.RemoveChild(container);
			}
		}

		public override void UpdateVisibility()
		{
			if (Model.dhfp)
				container.State = NodeState.Hidden;
			else
				container.State = NodeState.Visible;
		}

		/// <summary>
		/// Does the layer render for mouse actions?
		/// </summary>
		/// <param name="detached"></param>
		public override void SetAttached(bool detached)
		{
			// True removes the container from ParentFrame, false adds it back; either is a no-op
			// when already in that state.
			if (detached)
			{
				if (ParentFrame.Children.IndexOf(container) >= 0)
					ParentFrame.RemoveChild(container);
			}
			else
			{
				if (ParentFrame.Children.IndexOf(container) < 0)
					ParentFrame.AddChild(container);
			}
		}

		/// <summary>
		/// Framework update
		/// </summary>
		private void UpdateFramework()
		{
			container.ZIndex = positionCalculator.rgfm;
			background.ZIndex = 2;

			UpdateMediaFramework();
			UpdateTextFramework();
			UpdateBadgeFramework();
		}

		/// <summary>
		/// Framework update for media layer
		/// </summary>
		private void UpdateMediaFramework()
		{
			if (media != null)
				media.ZIndex = 3;
		}

		/// <summary>
		/// Framework update for texts
		/// </summary>
		private void UpdateTextFramework()
		{
			if (textLines != null)
				foreach (var text in textLines)
					text.ZIndex = 4;
		}

		/// <summary>
		/// Framework update for badge
		/// </summary>
		private void UpdateBadgeFramework()
		{
			if (badge != null)
				badge.ZIndex = 5;
		}

		/// <summary>
		/// Set up layer/graphic bounds
		/// </summary>
		public override void Relayout()
		{
			// Set layer bounds
			container.SetPadding(0, 0, 0, 0);
			container.ApplyConstraint(LabelStyle.None);
			container.ApplyTransform(TextAlignment.Left);
			// The container sits at hhpn with size rnbn; its children use local coordinates from
			// 0,0 with the same size.
			container.SetBounds(Model.rrh.Location.X, Model.rrh.Location.Y, Model.rrh.Size.Width, Model.rrh.Size.Height);

			// Set graphic bounds
			background.SetBounds(0, 0, Model.rrh.Size.Width, Model.rrh.Size.Height);
			if (Model.gdbp)
				background.Speed = opacity;

			// Media keeps the size it got at creation until this call.
			if (media != null)
				media.SetBounds(0, 0, Model.rrh.Size.Width, Model.rrh.Size.Height);

			// Set badge
			PositionBadge();

			// Update framework
			UpdateFramework();

			// Update
			ArrangeVertical();
		}

		/// <summary>
		/// Move the retangle without changing the existing shape
		/// </summary>
		public override void ApplyBounds()
		{
			// Unlike Relayout, only the container bounds are reapplied; children keep their bounds
			// and z order.
			container.ResetBounds(Model.rrh.Location.X, Model.rrh.Location.Y, Model.rrh.Size.Width, Model.rrh.Size.Height);
		}

		/// <summary>
		/// Render the media file
		/// </summary>
		/// <param name="fullOpacity"></param>
		public void UpdateLabel(bool fullOpacity)
		{
			// Check 
			if (string.IsNullOrEmpty(Model.mdfm) || !Model.gdbp && !ContentLoaders.dmdm)
			{
				// The media is dropped when mdfm is empty, or when neither gdbp nor dmdm is set
				// (&& binds before ||).
				if (media != null)
				{
					(container as ContainerFrame).RemoveChild(media);
					media.Dispose();
					media = null;
				}
			}
			else
			{
				// Build new media layer, if not existing
				// Place in first level, to get on top of selection
				if (media == null)
				{
					// Inserted at index 1, right after the background added first in BuildShape,
					// so it lies below text lines and badge added later.
					media = new ImageCell(slot.ngpp);
					media.DebugName = "mdfm";
					media.SetBounds(0, 0, Model.rrh.Size.Width, Model.rrh.Size.Height);
					(container as ContainerFrame).InsertChild(1, media);

					UpdateMediaFramework();
				}

				// Render full or transparent
				media.Speed = fullOpacity ? 1 : opacity;

				// load image for thumb/error
				media.LoadImage(ContentLoaders.IconPath(Model.mdfm));
			}
		}

		/// <summary>
		/// Set the transparency of the layer
		/// </summary>
		/// <param name="value"></param>
		public void SetOpacity(double value)
		{
			container.Speed = value;
		}

		/// <summary>
		/// Scale with view change
		/// </summary>
		public void RefreshTrack()
		{
			if (Model.gdbp)
			{
				background.SetBackgroundColor3(ContentLoaders.flnp(Model));
				UpdateTextColors();
			}
		}

		/// <summary>
		/// Adapt the selection according to the octant
		/// </summary>
		/// <param name="size"></param>
		public void ApplyPlacement(Size size)
		{
			// Reset size
			Model.rrh.Size.Width = ContentLoaders.bcf;
			// The tile becomes a square of edge bcf before its corner is chosen; any other rphn
			// keeps the previous position.
			Model.rrh.Size.Height = ContentLoaders.bcf;

			// Size down, if possible
			if (Model.rphn == HandlePosition.TopLeft)
			{
				Model.rrh.Location.X = 0;
				Model.rrh.Location.Y = 0;
			}
			else if (Model.rphn == HandlePosition.TopRight)
			{
				// Right and bottom corners offset by the area size minus the edge; width 800 with
				// bcf 200 gives x 600.
				Model.rrh.Location.X = size.Width - ContentLoaders.bcf;
				Model.rrh.Location.Y = 0;
			}
			else if (Model.rphn == HandlePosition.BottomLeft)
			{
				Model.rrh.Location.X = 0;
				Model.rrh.Location.Y = size.Height - ContentLoaders.bcf;
			}
			else if (Model.rphn == HandlePosition.BottomRight)
			{
				Model.rrh.Location.X = size.Width - ContentLoaders.bcf;
				Model.rrh.Location.Y = size.Height - ContentLoaders.bcf;
			}

			// Apply
			Relayout();
		}

		/// <summary>
		/// Lock the whole selection with a badge
		/// </summary>
		public void ShowHighlight()
		{
			// Lazy loading
			if (badge == null)
			{
				// Created on first call only; it must be assigned before PositionBadge and
				// SelectBadgeResources, which skip a null badge.
				badge = new BusyIndicator(slot.ngpp);
				badge.DebugName = "glnp-qhhn";

				// Set position
				PositionBadge();

				// Find resource
				SelectBadgeResources();

				(container as ContainerFrame).AddChild(badge);
				UpdateBadgeFramework();
			}

			// Update
			badge.IsVisible = true;
			badge.Speed = 0.9;
			badge.State = NodeState.Visible;
		}

		/// <summary>
		/// Unlock the selection
		/// </summary>
		public void HideHighlight()
		{
			// Disposed rather than hidden, so the next ShowHighlight builds and positions a new
			// badge.
			if (badge != null)
			{
				(container as ContainerFrame).RemoveChild(badge);
				badge.Dispose();
				badge = null;
			}
		}

		/// <summary>
		/// Clear the resources
		/// </summary>
		public void Invalidate()
		{
			container.OnDeactivate();
			if (media != null)
				media.Refresh();
		}

		/// <summary>
		/// Build shape
		/// </summary>
		private void BuildShape()
		{
			// Flat like an origami..
			container = new ContainerFrame(slot.ngpp);
			container.DebugName = "hlnp" + Model.rphn.ToString();
			container.Label = Model.Caption;

			// ...with the background being the first step
			background = new ContainerFrame(slot.ngpp);
			background.DebugName = "qph";
			arrangement = TextAlignment.Left;
			// background must exist before Relayout, which sizes it. It joins the container before
			// UpdateLabel so it takes index 0 and media index 1; UpdateBackgroundOpacity comes
			// last because it checks for media.
			Relayout();
			if (Model.gdbp)
				background.SetBackgroundColor3(ContentLoaders.flnp(Model));
			else
				background.SetBackgroundColor4(NamedColor.White);
			(container as ContainerFrame).AddChild(background);

			// Render the media file
			UpdateLabel(false);

			// After the background check contents
			UpdateBackgroundOpacity();
		}

		/// <summary>
		/// Do color update for gray
		/// </summary>
		private void UpdateTextColors()
		{
			if (textLines != null && textLines.Count > 0)
			{
				Brush2 _color0;
				Brush2 _color1;

				// Lazy load of block
				if (Model.gdbp)
				{
					// The two colours swap between TopLeft and other corners, and swap again with
					// gpbp; each line gets _color0 as font and _color1 as background at 0.7.
					if (ContentLoaders.gpbp)
					{
						if (Model.rphn == HandlePosition.TopLeft)
						{
							_color0 = ContentLoaders.qrc.mpqm;
							_color1 = ContentLoaders.qrc.lpqm;
						}
						else
						{
							_color0 = ContentLoaders.qrc.lpqm;
							_color1 = ContentLoaders.qrc.mpqm;
						}
					}
					else
					{
						if (Model.rphn == HandlePosition.TopLeft)
						{
							_color0 = ContentLoaders.qrc.lpqm;
							_color1 = ContentLoaders.qrc.mpqm;
						}
						else
						{
							_color0 = ContentLoaders.qrc.mpqm;
							_color1 = ContentLoaders.qrc.lpqm;
						}
					}
				}
				else
				{
					// Tiles without gdbp get black text on gray.
					_color0 = ColorConverter.GetColor(NamedColor.Black);
					_color1 = ColorConverter.GetColor(NamedColor.Gray);
				}

				foreach (var text in textLines)
				{
					text.Font = _color0;
					text.SetBackgroundColor2(_color1, 0.7);
				}
			}
		}

		/// <summary>
		/// Do visibility on items basis
		/// </summary>
		private void UpdateBackgroundOpacity()
		{
			// With gdbp the background keeps opacity either way; without it an empty tile drops to
			// 0.01, one with media or text is fully opaque.
			var _hasContent = media != null || !string.IsNullOrEmpty(Text);

			if (Model.gdbp)
				background.Speed = _hasContent ? opacity : opacity;
			else
				background.Speed = _hasContent ? 1 : 0.01;
		}

		/// <summary>
		/// Arrange vertical
		/// </summary>
		private void ArrangeVertical()
		{
			if (textLines != null && textLines.Count > 0)
			{
				// Lines stack downward by each line's height; heights 20, 20, 20 give tops 0, 20
				// and 40.
				var _top = 0.0;
				foreach (var text in textLines)
				{
					switch (arrangement)
					{
						case TextAlignment.Left:
							{
								text.SetPosition(0, _top);
								break;
							}

						case TextAlignment.Right:
							{
								// Uses container.Width, so a line wider than the container starts
								// at a negative x.
								text.SetPosition(container.Width - text.Width, _top);
								break;
							}

						case TextAlignment.Center:
						case TextAlignment.Justify:
						case TextAlignment.Stretch:
							{
								text.SetPosition((container.Width - text.Width) / 2, _top);
								break;
							}
					}
					_top += text.Height;
				}
			}
		}

		/// <summary>
		/// Update button, if asset significance
		/// </summary>
		private void UpdateTexts()
		{
			// Captions become lines only when gdbp is set; otherwise existing lines are left as
			// they are.
			if (Model.gdbp)
			{
				// Building items
				if (textLines == null)
					textLines = new List<TextLabel>();

				// Check length
				string[] _lines = null;
				var _count = 0;
				// A null or empty caption gives zero lines, so every existing label is removed
				// below.
				if(!string.IsNullOrEmpty(caption))
				{
					// Each Environment.NewLine becomes one separator; empty lines stay as empty
					// entries, and a caption containing the separator text also splits there.
					var sep = "{{{mnln}}}";
					_lines = caption.Replace(Environment.NewLine, sep).Split(new [] { sep }, StringSplitOptions.None);
					_count = _lines.Length;
				}

				// Labels are reused by index; only the difference is added or removed.
				if (_count > textLines.Count)
				{
					// Add missing
					for (int i = textLines.Count; i < _lines.Length; i++)
					{
						// New labels are added after background and media in the container.
						var _line = new TextLabel(slot.ngpp);
						_line.DebugName = "lnbn" + i.ToString();
						_line.SetBackgroundColor4(NamedColor.Black);
						(container as ContainerFrame).AddChild(_line);
						textLines.Add(_line);
					}
				}
				else if (_count < textLines.Count)
				{
					// Remove overhanging
					for (int i = textLines.Count - 1; i > _count - 1; i--)
					{
						// Removed from the end so the remaining indexes stay valid.
						var _line = textLines[i];
						textLines.RemoveAt(i);
						(container as ContainerFrame).RemoveChild(_line);
						_line.Dispose();
					}
				}

				// Assign values
				for (int i = 0; i < _count; i++)
				{
					textLines[i].FontSize = fontSize;
					textLines[i].Text = _lines[i];
				}

				// Framework
				UpdateTextFramework();

				// Ensure layout
				ArrangeVertical();

				// Color handling
				UpdateTextColors();
			}
		}

		/// <summary>
		/// Badge at center
		/// </summary>
		private void PositionBadge()
		{
			if (badge != null)
			{
				// Set position
				var _width = Model.rrh.Size.Width;
				var _size = _width * 0.8;
				badge.SetBounds((_width - _size) / 2, (_width - _size) / 2, _size, _size);
			}
		}

		/// <summary>
		/// Select resources
		/// </summary>
		private void SelectBadgeResources()
		{
			if (badge != null)
			{
				badge.SetTint(ColorConverter.GetColor(NamedColor.Red));
			}
		}

		/// <summary>
		/// Handle all events
		/// </summary>
		private void RegisterEvents()
		{
			// The container is enabled for these three gestures before the handlers are attached.
			container.UpdateAll(new List<CommandKind>()
			{
				CommandKind.Tap,
				CommandKind.DoubleTap,
				CommandKind.LongPress
			});

			container.SingleTapped += OnSingleTapped;
			// Each subscription is recorded under a key; UnregisterEvents must use the same keys,
			// and Dispose releases the log.
			eventLog.Register("hpfm");
			container.DoubleTapped += OnDoubleTapped;
			eventLog.Register("lpfm");
			container.LongPressed += OnLongPressed;
			eventLog.Register("gpfm");
		}

		/// <summary>
		/// Unregister all events
		/// </summary>
		private void UnregisterEvents()
		{
			container.SingleTapped -= OnSingleTapped;
			eventLog.Unregister("hpfm");
			container.DoubleTapped -= OnDoubleTapped;
			eventLog.Unregister("lpfm");
			container.LongPressed -= OnLongPressed;
			eventLog.Unregister("gpfm");
		}

		/// <summary>
		/// Single tap raises Pressed, double tap Released, long press Moved, each with this view as
		/// sender.
		/// </summary>
		private void OnSingleTapped(object sender, EventArgs e)
		{
			if (Pressed != null)
				Pressed(this, new EventArgs());
		}

		private void OnDoubleTapped(object sender, EventArgs e)
		{
			if (Released != null)
				Released(this, new EventArgs());
		}

		private void OnLongPressed(object sender, EventArgs e)
		{
			if (Moved != null)
				Moved(this, new EventArgs());
		}

		#region " SmartDispose "

		/// <summary>
		/// Establish object of former owner
		/// </summary>
		public override object Parent { get; set; }

		/// <summary>
		/// Typed former owner
		/// </summary>
		private ContainerFrame ParentFrame => Parent as ContainerFrame;

		/// <summary>
		/// Dispose of all objects within layer
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Choice to bin just managed objects
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// Calls after the first do nothing.
			if (disposed)
				return;

			// From the finalizer only the flag is set; child views are not touched there.
			if (disposing)
			{
				// Clear out dispose buffer
				UnregisterEvents();
				// Released after all three unsubscriptions are recorded.
				ConsoleLogger.Release(eventLog.Dump());

				// Dispose direct items
				(container as ContainerFrame).RemoveChild(background);
				background.Dispose();

				if (textLines != null)
				{
					// Removed from the front until empty; each label leaves the container before
					// disposal.
					while (textLines.Count > 0)
					{
						var _text = textLines[0];
						textLines.RemoveAt(0);
						(container as ContainerFrame).RemoveChild(_text);
						_text.Dispose();
					}
				}

				if (media != null)
				{
					(container as ContainerFrame).RemoveChild(media);
					media.Dispose();
				}

				if (badge != null)
				{
					(container as ContainerFrame).RemoveChild(badge);
					badge.Dispose();
				}

				// Parent may be null after TrackBinder.Detach; then the container is only
				// disposed.
				if (ParentFrame != null && ParentFrame.Children.IndexOf(container) >= 0)
					ParentFrame.RemoveChild(container);
				container.Dispose();
			}
			disposed = true;
		}

		~ChartSeriesView()
		{
			Dispose(false);
		}

		#endregion

		public string Text
		{
			get
			{
				return caption;
			}
			set
			{
				// Stored first, since UpdateBackgroundOpacity and UpdateTexts both read it.
				caption = value;
				UpdateBackgroundOpacity();
				UpdateTexts();
			}
		}

		public TextAlignment Arrangement
		{
			set
			{
				// Only repositions existing lines.
				arrangement = value;
				ArrangeVertical();
			}
		}

		public override object Element
		{
			get
			{
				return container;
			}
			set
			{
			}
		}

		public ElementStyle ItemRegion
		{
			get
			{
				return Model.frgm;
			}
		}

		public override ResourceSource Model
		{
			get
			{
				return slot.lmmn;
			}
		}

		public DisplayStyle Style
		{
			get
			{
				return slot.lmmn.dgrp;
			}
		}

		// ExportTest: a tile shown or hidden through its model, and highlighted (its lock badge) or not.
		public void SetVisible(bool visible)
		{
			Model.dhfp = !visible;
			UpdateVisibility();
		}

		public void SetHighlighted(bool highlighted)
		{
			if (highlighted)
				ShowHighlight();
			else
				HideHighlight();
		}
	}
}
