/*
 * Defines a serializable shape presentation of two kinds, Code1 and Code2, that holds layout,
 * margin and style settings and builds its own constraint lists. Refresh fills the left, top,
 * right and bottom lists in a fixed order, and some entries depend on Kind and on host flags.
 * ApplyState sends nodes whose status chain carries Code163 or Code162 to a filter on a track of
 * the current item's subtitle file, and hands every other node to the base class. GetFittedSize,
 * ScaleToFit and ResizeTo all compare targetSize with the recalculated insets. ResizeTo ends by
 * calling ScaleToFit, and both push their size changes into the frame, the cells and the children.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Runtime.Serialization;



namespace DalraVel
{
	[DataContract( Name="ASI" )]
	public class Shape : Presentation
	{
		/// <summary>
		/// Backing field for Mode; writes go through the property so that IsDirty is updated with
		/// it.
		/// </summary>
		[DataMember( Name = "OE" )]
		private RegionKind mode;

		[DataMember( Name = "VAS")]
		public double Scale;

		[DataMember ( Name = "IIT")]
		public bool IsLocked2;

		[DataMember ( Name = "EIT")]
		public ThemeState Outline;

		[DataMember ( Name = "YOT")]
		public double Weight2;

		[DataMember ( Name = "OIT")]
		public double Offset;

		[DataMember ( Name = "XIT")]
		public ThemeState Fill;

		[DataMember( Name = "EIO" )]
		public RegionKind LineMode;

		[DataMember( Name = "WU" )]
		public bool IsHidden2;

		[DataMember( Name = "UUO" )]
		public bool IsSelected2;

		[DataMember( Name = "XUE" )]
		public bool IsGrouped;

		[DataMember( Name = "WXO" )]
		public bool HasShadow;

		[DataMember( Name = "IXO" )]
		public bool HasGlow;

		[DataMember( Name = "VXO" )]
		public bool HasReflection;

		[DataMember( Name = "UXO" )]
		public bool HasFrame;

		[DataMember( Name = "TUO" )]
		public double MarginLeft2;

		[DataMember( Name = "YUE" )]
		public double MarginRight2;

		[DataMember( Name = "ZIO" )]
		public double MarginTop2;

		[DataMember( Name = "VVE" )]
		public double MarginBottom2;

		[DataMember( Name = "SES" )]
		public double Padding;

		[DataMember( Name = "TES" )]
		public bool IsRotated2;

		[DataMember( Name = "AYO" )]
		public bool IsFlipped;

		[DataMember( Name = "WAS" )]
		public bool IsAnimated;

		[DataMember( Name = "ZSE" )]
		public Profile Style2;

		[DataMember( Name = "YSE" )]
		public bool IsBold;

		[DataMember( Name = "UVE" )]
		public bool IsItalic;

		[DataMember( Name = "OVE" )]
		public double Spacing;

		[DataMember( Name = "IVE" )]
		public bool IsWrapped;

		[DataMember( Name = "SXO" )]
		public bool IsAutoFit;

		[DataMember( Name = "WYE" )]
		public int Level;

		/// <summary>
		/// Read through LinkTarget, which turns a missing link into a null result.
		/// </summary>
		[DataMember( Name = "ISI" )]
		public ComplexNode link;			// NULL IF NONE
		/// <summary>
		/// The next three fields have no DataMember attribute, so the data contract serializer
		/// neither writes nor restores them; targetSize must be set again before ScaleToFit or
		/// ResizeTo can use it.
		/// </summary>
		public Coordinates targetSize;			
		public double ratio;
		public RegionKind Alignment2;					

		public ResultItem LinkTarget { get { return link == null ? null : link.Value; } }

		/// <summary>
		/// The primary check wins when both statuses match, so such a node is routed to Option2. If
		/// the text style, the track or the filter is missing, the method returns without calling
		/// the base, so these nodes never reach base handling.
		/// </summary>
		public override void ApplyState( SymbolNode node ) {
		
			bool wantsPrimary = GetsStringScreed( node, ResultCode.Code163 );
			bool wantsSecondary = GetsStringScreed( node, ResultCode.Code162 );
			if ( wantsPrimary || wantsSecondary ) {			
				string label = node.Target.Label;
				if ( TextStyle != null ) {
					SubtitleTrack track = TextStyle.FindTrack( label );
					if ( track != null ) {
						// Code163 selects the Option2 filter and Code162 selects the Option1
						// filter.
						GameState state = track.FindFilter( wantsPrimary ? Option.Option2 : Option.Option1 );
						if ( state != null ) {
							// The return stops the node from reaching the base implementation as
							// well.
							state.SetSnapshot( node );
							return;
						}
					}
				}
			} else base.ApplyState( node );
		}

		/// <summary>
		/// Walks up the Parent chain while each node has a non-null Target and a Key equal to this
		/// shape's Id. It returns true at the first node whose Target.Status equals code. Example:
		/// node A (status other) has parent B (status Code163), and both keys match, so checking
		/// Code163 returns true. If B's key differed, the walk would stop at B and return false.
		/// </summary>
		private bool GetsStringScreed( SymbolNode node, ResultCode code ) {
			if ( node != null && node.Key == Id && node.Target != null ) {					
				if ( node.Target.Status == code ) return true;
				return GetsStringScreed( node.Parent, code );					
			}
			return false;
		}

		/// <summary>
		/// IsDirty becomes true only for Header; any other value clears it, so the order of
		/// assignments to Mode matters.
		/// </summary>
		public RegionKind Mode {
			get {
				return mode;
			}
			set {
				mode = value;
				IsDirty = ( mode == RegionKind.Header );
			}
		}

		/// <summary>
		/// Sets none of the defaults that the Kind constructor applies and performs no kind check.
		/// </summary>
		public Shape() : base() {}
		/// <summary>
		/// Any kind other than Code1 or Code2 is rejected with an ArgumentException that carries
		/// the kind's name.
		/// </summary>
		public Shape( FieldKind kind ) : base( kind ) {
			
			// Only the two supported kinds
			if ( kind != FieldKind.Code2 && kind != FieldKind.Code1 ) throw new ArgumentException( kind.ToString() );

			ShowsLabels = true;
			// Assigned through the property, so IsDirty starts out true.
			Mode = RegionKind.Header;
			Scale = 1.0;

			IsItalic = false;
			Spacing = SessionState.UnitSize / 4;
			IsWrapped = false;

			Weight2 = 1.0;
            Offset = 0.0;
			// The outline starts inactive, with no change kind and the palette colour for
			// LifeKind.Reset.
			Outline = new ThemeState { Color = ColorPalette.GetColor( LifeKind.Reset ), Mode = ToggleState.Inactive, Kind = ChangeKind.None }; 
			
			MarginLeft2 = 1.5;
			MarginRight2 = 1.5;
			MarginTop2 = 5.5;
			MarginBottom2 = 5.5;
			Padding = 5.5;

			// Every new shape shares the manager's default profile object until it is replaced.
			Style2 = ProfileManager.DefaultProfile;
		}

		/// <summary>
		/// Builds the constraints in the order they are added. A typical group is a SimpleOption
		/// for a status, then a RangeItem with bounds, then a ReadOnlyItem with the same Category.
		/// Each side list ends with a Code67 option whose Category and Level are equal and which is
		/// enabled.
		/// </summary>
		public override void Refresh() {

			AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.Corrupt, Status = ResultCode.Code78, Policy = DalraVel.Kind.Option2 } );
			AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.Corrupt, Status = ResultCode.Code66, Policy = DalraVel.Kind.Option2 } );
			AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.Corrupt, Status = ResultCode.Code65, Policy = DalraVel.Kind.Option2 } );
		
			AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.Corrupt, Status = ResultCode.Code68, Policy = DalraVel.Kind.Option2 } );
			AddLeftConstraint ( new ReadOnlyItem { Tag = ErrorKind.Corrupt, Status = ResultCode.Code102, Category = ContentKind.Anchor, Level = ContentKind.Root } );

			// Without keyboard support, both keyboard-related groups are left out.
			if ( SessionState.Host.KeyboardEnabled ) {
				// Because && binds tighter than ||, Code1 shapes always get this group, while
				// Code2 shapes get it only when keyboard events are also enabled.
				if ( Kind == FieldKind.Code1 || Kind == FieldKind.Code2 && SessionState.Host.KeyboardEventsEnabled ) {
					AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code85, Policy = DalraVel.Kind.Option3 } );
					AddLeftConstraint ( new RangeItem { Tag = ErrorKind.Timeout, Category = ContentKind.Queue, Rank = 1, Minimum = 0.0, Maximum = 10.0, Mode = FlagKind.Code1 } );
					AddLeftConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Queue } );
				}
				AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code31, Policy = DalraVel.Kind.Option3 } );
				AddLeftConstraint ( new RangeItem { Tag = ErrorKind.Timeout, Category = ContentKind.Wide, Rank = 1, Minimum = 0.0, Maximum = 10.0, Mode = FlagKind.Code1 } );
				AddLeftConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Wide } );
			}

			AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code79, Policy = DalraVel.Kind.Option3 } );
			// This range and the next one run from 2 to 30, whereas the other timeout ranges start
			// at 0 and stop at 10.
			AddLeftConstraint ( new RangeItem { Tag = ErrorKind.Timeout, Category = ContentKind.Fragment, Rank = 1, Minimum = 2.0, Maximum = 30.0, Mode = FlagKind.Code1 } );
			AddLeftConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Fragment } );

			AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code80, Policy = DalraVel.Kind.Option3 } );
			AddLeftConstraint ( new RangeItem { Tag = ErrorKind.Timeout, Category = ContentKind.Snapshot, Rank = 1, Minimum = 2.0, Maximum = 30.0, Mode = FlagKind.Code1 } );
			AddLeftConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Snapshot } );

			// Only Code1 shapes get the Code82 and Code83 options.
			if ( Kind == FieldKind.Code1 ) {
				AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code82, Policy = DalraVel.Kind.Option2 } );
				AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code83, Policy = DalraVel.Kind.Option2 } );
			}

			AddLeftConstraint ( new SimpleOption { Tag = ErrorKind.Denied, Status = ResultCode.Code67, Category = ContentKind.Hash, Level = ContentKind.Hash, IsEnabled = true } );

			AddTopConstraint ( new ThresholdOption { Tag = ErrorKind.NotFound, Policy = DalraVel.Kind.Option3 } );
			AddTopConstraint ( new RangeItem { Tag = ErrorKind.Timeout, Category = ContentKind.Branch, Rank = 1, Minimum = 0.0, Maximum = 10.0, Mode = FlagKind.Code1 } );
			AddTopConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Branch } );
			// Added for Code1 when progress is enabled, or for Code2 when map progress is enabled;
			// the other host flag is ignored for each kind.
			if ( Kind == FieldKind.Code1 && SessionState.Host.ProgressEnabled || Kind == FieldKind.Code2 && SessionState.Host.MapProgressEnabled ) AddTopConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code19, Policy = DalraVel.Kind.Option2 } );
			AddTopConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code108, Policy = DalraVel.Kind.Option2 } );
			AddTopConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code103, Policy = DalraVel.Kind.Option2 } );
			AddTopConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code81, Level = ContentKind.Vector, Policy = DalraVel.Kind.Option2 } );

			// Code2-only group with an Overflow range of 1 to 2 and an Overdue range of 8 to 64.
			if ( Kind == FieldKind.Code2 ) {
				AddTopConstraint ( new SimpleOption {  Tag = ErrorKind.NotFound, Status = ResultCode.Code40, Policy = DalraVel.Kind.Option2 } );
				AddTopConstraint ( new RangeItem {  Tag = ErrorKind.None, Category = ContentKind.Overflow, Rank = 1, Minimum = 1.0, Maximum = 2.0, Mode = FlagKind.Code1 } );
				AddTopConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Overflow } );
				AddTopConstraint ( new SimpleOption {  Tag = ErrorKind.NotFound, Status = ResultCode.Code42, Policy = DalraVel.Kind.Option2 } );
				AddTopConstraint ( new SimpleOption {  Tag = ErrorKind.NotFound, Status = ResultCode.Code46, Policy = DalraVel.Kind.Option2 } );
				AddTopConstraint ( new RangeItem {  Tag = ErrorKind.None, Category = ContentKind.Overdue, Rank = 1, Minimum = 8.0, Maximum = 64.0, Mode = FlagKind.Code1 } );
				AddTopConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Overdue } );
			}

			AddTopConstraint ( new SimpleOption {  Tag = ErrorKind.Warning, Status = ResultCode.Code20, Policy = DalraVel.Kind.Option2 } );
			// The weight is taken from StartScale at the moment Refresh runs and is not updated
			// later.
			AddTopConstraint ( new StyledItem {  Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Busy, Rank = 1,
							Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Code1, EndAnchor = FlagKind.Default, Weight = StartScale } );
			AddTopConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Busy } );

			if ( Kind == FieldKind.Code1 ) {
				AddTopConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code13, Policy = DalraVel.Kind.Option2 } );
				AddTopConstraint ( new RangeItem { Tag = ErrorKind.None, Category = ContentKind.Value, Rank = 1, Minimum = 0.0, Maximum = 1.0, Mode = FlagKind.Code1 } );
				AddTopConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Value } );
			}

			if ( Kind == FieldKind.Code2 ) {
				AddTopConstraint ( new SimpleOption {  Tag = ErrorKind.NotFound, Status = ResultCode.Code22, Policy = DalraVel.Kind.Option2 } );
				AddTopConstraint ( new StyledItem {  Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Locked, Rank = 1,
								Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Code1, EndAnchor = FlagKind.Default, Weight = Weight2 } );
				AddTopConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Locked } );
			}

			AddTopConstraint ( new SimpleOption {  Tag = ErrorKind.Warning, Status = ResultCode.Code1, Policy = DalraVel.Kind.Option2 } );
			AddTopConstraint ( new SimpleOption {  Tag = ErrorKind.Warning, Status = ResultCode.Code2, Policy = DalraVel.Kind.Option2 } );
			AddTopConstraint ( new StyledItem {  Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Text, Rank = 1,
								Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Default, EndOffset = 1.0d, Weight = HeadStop.Weight, Spread = HeadStop.Spread } );
			AddTopConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Text } );
			AddTopConstraint ( new SimpleOption {  Tag = ErrorKind.Warning, Status = ResultCode.Code3, Policy = DalraVel.Kind.Option2 } );
			AddTopConstraint ( new StyledItem {  Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Number, Rank = 1,
								Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Default, EndOffset = 1.0d, Weight = TailStop.Weight, Spread = TailStop.Spread } );
			AddTopConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Number } );

			AddTopConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code67, Category = ContentKind.Parent, Level = ContentKind.Parent, IsEnabled = true } );

			AddRightConstraint ( new SimpleOption {  Tag = ErrorKind.Warning, Status = ResultCode.Code73, Policy = DalraVel.Kind.Option2 } );
			AddRightConstraint ( new SimpleOption {  Tag = ErrorKind.Warning, Status = ResultCode.Code72, Policy = DalraVel.Kind.Option2 } );
			AddRightConstraint ( new SimpleOption { Tag = ErrorKind.Warning, Status = ResultCode.Code64, Policy = DalraVel.Kind.Option2 } );
		
			AddRightConstraint ( new SimpleOption {  Tag = ErrorKind.NotFound, Status = ResultCode.Code16, Policy = DalraVel.Kind.Option2 } );
			AddRightConstraint ( new SimpleOption {  Tag = ErrorKind.NotFound, Status = ResultCode.Code32, Policy = DalraVel.Kind.Option2 } );
			AddRightConstraint ( new SimpleOption { Tag = ErrorKind.Warning, Status = ResultCode.Code104, Policy = DalraVel.Kind.Option2 } );
			AddRightConstraint ( new SimpleOption {  Tag = ErrorKind.NotFound, Status = ResultCode.Code59, Policy = DalraVel.Kind.Option2 } );
			AddRightConstraint ( new SimpleOption {  Tag = ErrorKind.NotFound, Status = ResultCode.Code62, Category = ContentKind.Scope, Policy = DalraVel.Kind.Option2 } );
			// The Scope range has a step of 0.0 and no Rank, unlike the ranges above it.
			AddRightConstraint ( new RangeItem {  Tag = ErrorKind.None, Category = ContentKind.Scope, Minimum = 0.0, Maximum = 20.0,
								Step = 0.0, Mode = FlagKind.Code1 } );
			AddRightConstraint ( new ReadOnlyItem { Tag = ErrorKind.Full, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Scope } );

			AddRightConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code67, Category = ContentKind.Stack, Level = ContentKind.Stack, IsEnabled = true } );

			// Only Code1 shapes get the Node and Frame entries at the start of the bottom list.
			if ( Kind == FieldKind.Code1 ) {
				AddBottomConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code114, Policy = DalraVel.Kind.Option2 } );
				AddBottomConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Node } );
				AddBottomConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code109, Policy = DalraVel.Kind.Option2 } );
				AddBottomConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Frame } );
			}
			AddBottomConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code77, Policy = DalraVel.Kind.Option3 } );
			AddBottomConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code76, Policy = DalraVel.Kind.Option3 } );
			AddBottomConstraint ( new RangeItem { Tag = ErrorKind.Timeout, Category = ContentKind.Segment, Rank = 1, Minimum = 0.0, Maximum = 10.0,
							Step = 0.0, Format = "0.0", Mode = FlagKind.Code1 } );
			AddBottomConstraint ( new ReadOnlyItem { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Segment } );
			// The index starts at its maximum of 3.
			AddBottomConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code58, MaxIndex = 3, Index = 3, Policy = DalraVel.Kind.Option2 } );
			AddBottomConstraint ( new DurationItem { Tag = ErrorKind.None, Rank = 1 } );
			AddBottomConstraint ( new LabelItemBase { Tag = ErrorKind.None, Category = ContentKind.Delta, Rank = 1 } );
		
			AddBottomConstraint ( new SimpleOption { Tag = ErrorKind.NotFound, Status = ResultCode.Code67, Category = ContentKind.Icon, Level = ContentKind.Icon, IsEnabled = true } );
		}
		
		/// <summary>
		/// With no targetSize, this returns the full inset size. Otherwise it keeps targetSize's
		/// height-to-width ratio and grows the result until one side meets the inset limit. The
		/// ratios are compared exactly, so any floating difference triggers the fit.
		/// </summary>
		public Coordinates GetFittedSize() {
			RecalculateInsets();
			Coordinates size = new Coordinates { X = Insets.MaxX, Y = Insets.MaxY };
			if ( targetSize != null ) {
				double targetRatio = Insets.MaxY / Insets.MaxX;
				double sourceRatio = targetSize.Y / targetSize.X;
				// Example: insets 200×100 with targetSize 100×100 gives a source ratio of 1.0. X
				// becomes 200 and Y becomes 200, which exceeds 100, so Y is set to 100 and X to
				// 100/1.0, giving 100×100.
				if ( targetRatio != sourceRatio ) {	
					if ( sourceRatio <= 1.0d ) {
						size.X = Insets.MaxX;
						size.Y = size.X * sourceRatio;
						if ( size.Y > Insets.MaxY ) {
							size.Y = Insets.MaxY;
							size.X = size.Y / sourceRatio;
						}
					} else {
						size.Y = Insets.MaxY;
						size.X = size.Y / sourceRatio;
						if ( size.X > Insets.MaxX ) {
							size.X = Insets.MaxX;
							size.Y = size.X * sourceRatio;
						}
					}
				}
			}
			return size;
		}

		/// <summary>
		/// targetSize must be set, because it is read without a null check. Only the dimension that
		/// breaks the target ratio changes: example, insets 200×100 and targetSize 100×100 give
		/// targetRatio 0.5 &lt; 1, so newX is 100 and deltaX is −100. Equal ratios leave both
		/// deltas at zero.
		/// </summary>
		public void ScaleToFit() {
		
			RecalculateInsets();
			double targetRatio = Insets.MaxY / Insets.MaxX;
			double sourceRatio = targetSize.Y / targetSize.X;
			double deltaY = 0.0;
			double deltaX = 0.0;
			if ( targetRatio > sourceRatio ) {
				double newY = Insets.MaxX * sourceRatio;
				deltaY = newY - Insets.MaxY;
				// When Visibility is not On, the frame is two units larger than the content. The
				// delta holds only the content change, so cells shift by the same amount either
				// way.
				if ( Visibility == Switch.On) {
					Frame.Selected.Size.Y = newY;
				} else {
					Frame.Selected.Size.Y = newY + SessionState.UnitSize * 2;
				}
			} else if ( targetRatio < sourceRatio ) {
				double newX = Insets.MaxY / sourceRatio;
				deltaX = newX - Insets.MaxX;
				if ( Visibility == Switch.On) {
					Frame.Selected.Size.X = newX;
				} else {
					Frame.Selected.Size.X = newX + SessionState.UnitSize * 2;
				}
			}
			// Copied back so that the current frame refers to the resized selection.
			CurrentFrame.Selected = Frame.Selected;

			// Running cells take the width change, Success cells the height change and Failure
			// cells both. Idle cells and any other mode are left unchanged.
			foreach ( LayoutOptions cell in Cells ) {
				switch ( cell.Mode ) {
					case SyncKind.Running:
						cell.Rect.Position.Width += deltaX;
						break;
					case SyncKind.Success:
						cell.Rect.Position.Height += deltaY;
						break;
					case SyncKind.Failure:
						cell.Rect.Position.Height += deltaY;
						cell.Rect.Position.Width += deltaX;
						break;
					case SyncKind.Idle:
						break;
				}
			}

			// Each child's reference is recomputed from the new frame size and the child's own
			// descriptor.
			foreach ( BaseNode child in Children ) {
				child.Reference = SessionState.ComputeBounds ( Frame.Selected.Size, child.Descriptor );
			}
		}

		/// <summary>
		/// Sets the insets and frame to exactly targetSize, then lets ScaleToFit recalculate the
		/// insets and correct whichever dimension breaks the target ratio. targetSize must be
		/// non-null.
		/// </summary>
		public void ResizeTo() {
		
			RecalculateInsets();
			double newY = targetSize.Y; 
			double newX;
			double deltaY = newY - Insets.MaxY;
			// The insets are overwritten before the frame is resized, so the deltas are measured
			// against the values from before this call.
			Insets.MaxY = newY;
			newX = targetSize.X; 
			double deltaX = newX - Insets.MaxX;
			Insets.MaxX = newX;
			if ( Visibility == Switch.On) {
				Frame.Selected.Size.Y = newY;
				Frame.Selected.Size.X = newX;
			} else {
				Frame.Selected.Size.Y = newY + SessionState.UnitSize * 2;
				Frame.Selected.Size.X = newX + SessionState.UnitSize * 2;
				// Unlike ScaleToFit, the deltas here include the two-unit frame margin, so cells
				// grow by it too.
				deltaY += SessionState.UnitSize * 2;
				deltaX += SessionState.UnitSize * 2;
			}
			CurrentFrame.Selected = Frame.Selected;

			foreach ( LayoutOptions cell in Cells ) {
				switch ( cell.Mode ) {
					case SyncKind.Running:
						cell.Rect.Position.Width += deltaX;
						break;
					case SyncKind.Success:
						cell.Rect.Position.Height += deltaY;
						break;
					case SyncKind.Failure:
						cell.Rect.Position.Height += deltaY;
						cell.Rect.Position.Width += deltaX;
						break;
					case SyncKind.Idle:
						break;
				}
			}

			foreach ( BaseNode child in Children ) {
				child.Reference = SessionState.ComputeBounds ( Frame.Selected.Size, child.Descriptor );
			}
			
			// Overflow is applied to the resized layout before the final ratio correction.
			ApplyOverflow ( Stage.Default, true );

			ScaleToFit();
		}

		/// <summary>
		/// Null when there is no current item or it is deleted; otherwise the current item is read
		/// as a TextHolder and its Detail is returned.
		/// </summary>
		public SubtitleFile TextStyle {
			get {
				if ( CurrentItem == null || CurrentItem.IsDeleted ) return null;
				return (this.CurrentItem as TextHolder).Detail;
			}
		}

		/// <summary>
		/// Same guard as TextStyle, but returns the TextHolder's Summary.
		/// </summary>
		public RadioGroup TextFrame {
			get {
				if ( CurrentItem == null || CurrentItem.IsDeleted ) return null;
				return (this.CurrentItem as TextHolder).Summary;
			}
		}

		/// <summary>
		/// Returns -1 for Code2 shapes or when there is no text frame; otherwise returns the
		/// frame's selected index.
		/// </summary>
		public int GetLevel() {
			int level = -1;
			if ( Kind == FieldKind.Code1 && TextFrame != null ) level = TextFrame.SelectedIndex;
			return level;
		}
		/// <summary>
		/// Has no effect for Code2 shapes or when there is no text frame, so the set value may not
		/// read back through GetLevel.
		/// </summary>
		public void SetLevel( int level ) {
			if ( Kind == FieldKind.Code1 && TextFrame != null ) TextFrame.SelectedIndex = level;
		}
	}
}
