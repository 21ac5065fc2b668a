/*
 * Holds one serializable block of settings and selection state. Its SyncKind items form three
 * pairs: Idle/Running, Paused/Stopped and Success/Failure. Combination turns what is present into
 * a Sequence, which Category, PanelKind and PhaseFromCombination map further, and ToggleItem reads
 * them before it changes the list. Phase and Mode step through fixed cycles that feed LeftStatus,
 * RightStatus and the premium and special flags, and Reconcile clamps the selected region.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using DalraVel;

namespace DalraVel
{
	/// <summary>
	/// The serializer reads and writes these contract and member names, so renaming one stops
	/// stored data from mapping onto its field.
	/// </summary>
	[DataContract(Name="XWU")]
	public class GameState
	{

		/// <summary>
		/// Used as a set: every add path checks Contains first, so each SyncKind appears at most
		/// once.
		/// </summary>
		[DataMember(Name="TE")]
		List<SyncKind> items;

		[DataMember(Name="TAT")]
		public Option ModeOption;

		[DataMember(Name="UZU")]
		public bool SoundOn;

		[DataMember(Name="YSE")]
		public bool Pinned;

		[DataMember(Name="UVE")]
		public bool Frozen;

		[DataMember(Name="IIT")]
		public bool Locked;

		[DataMember(Name="YOT")]
		public double BaseRatio;

		[DataMember(Name="ZSE")]
		public Profile DefaultRate;

		[DataMember(Name="OVE")]
		public double Delay;

		[DataMember(Name="YU")]
		public bool Visible;

		[DataMember(Name="ST")]
		public double Threshold;

		[DataMember(Name="WTI")]
		public bool Enabled;

		[DataMember(Name="UEO")]
		public SelectionState Simulation;

		[DataMember(Name="EOT")]
		public ThemeState LeftSlot;

		[DataMember(Name="TT")]
		public ThemeState RightSlot;

		[DataMember(Name="ITT")]
		public bool Flagged;

		[DataMember(Name="TOT")]
		public LevelKind Phase;

		[DataMember(Name="VYU")]
		public StateKind Mode;

		/// <summary>
		/// SetSnapshot stores node.Clone(), and GetSnapshot returns that stored instance rather
		/// than a further clone.
		/// </summary>
		[DataMember(Name="UTS")]
		SymbolNode snapshot;

		/// <summary>
		/// IsSpecialPending and IsReady have no DataMember, so they are never serialized and come
		/// back false after deserialization.
		/// </summary>
		public bool IsSpecialPending;

		public bool IsReady;

		public void SetSnapshot (SymbolNode node)
		{
			snapshot = node.Clone ();
		}

		public SymbolNode GetSnapshot ()
		{
			return snapshot;
		}

		/// <summary>
		/// DataContractSerializer does not run constructors, so these defaults only reach new
		/// instances; deserialized ones take their members from the data.
		/// </summary>
		public GameState ()
		{
			items = new List<SyncKind> ();
			Simulation = new SelectionState ();
			DefaultRate = ProfileManager.DefaultProfile;
			Delay = SessionState.UnitSize / 4;
			BaseRatio = 0.9;
			Threshold = 0.7;
			SoundOn = true;
			Enabled = true;
			Mode = StateKind.Code1;
			Phase = LevelKind.Code2;
			LeftSlot = new ThemeState () {
				Color = ColorPalette.GetColor(LifeKind.Reset), 
				Mode = ToggleState.Inactive, 
				Kind = ChangeKind.None}
		;
			RightSlot = new ThemeState () {
				Color = ColorPalette.GetColor(LifeKind.Seventh),
				Mode = ToggleState.Inactive,
				Kind = ChangeKind.None
			}
		;
		}

		/// <summary>
		/// Uses AddItem rather than ToggleItem, so the other pairs are not cleared; if Idle or
		/// Running is also present, Combination still reports that pair.
		/// </summary>
		public void ApplyDefaults ()
		{
			AddItem (SyncKind.Paused);
			AddItem (SyncKind.Stopped);
		}

		public void TogglePinned ()
		{
			Pinned = !Pinned;
		}

		public void ToggleFrozen ()
		{
			Frozen = !Frozen;
		}

		public void ToggleLocked ()
		{
			Locked = !Locked;
		}

		public void ToggleVisible ()
		{
			Visible = !Visible;
		}

		public void ToggleSound ()
		{
			SoundOn = !SoundOn;
		}

		public void ToggleEnabled ()
		{
			Enabled = !Enabled;
		}

		public void ToggleFlagged ()
		{
			Flagged = !Flagged;
		}

		/// <summary>
		/// Cycles Default, Code2, Code1; any other value lands on Default.
		/// </summary>
		public void CyclePhase ()
		{
			if (Phase == LevelKind.Default) {
				Phase = LevelKind.Code2;
			} else if (Phase == LevelKind.Code2) {
				Phase = LevelKind.Code1;
			} else {
				Phase = LevelKind.Default;
			}
		}

		/// <summary>
		/// Cycles Code1, Code2, Code4, Code3; any unlisted value resets to Code1.
		/// </summary>
		public void CycleMode ()
		{
			if (Mode == StateKind.Code1) {
				Mode = StateKind.Code2;
			} else if (Mode == StateKind.Code2) {
				Mode = StateKind.Code4;
			} else if (Mode == StateKind.Code4) {
				Mode = StateKind.Code3;
			} else {
				Mode = StateKind.Code1;
			}
		}

		public bool HasItem (SyncKind item)
		{
			return items.Contains (item);
		}

		public void ToggleItem (SyncKind item)
		{
			// Both values are read before the list changes, so they describe the previous
			// selection; paired also holds for an empty list, which Combination reports as
			// Option9.
			bool paired = Combination == Sequence.Option6 || Combination == Sequence.Option3 || Combination == Sequence.Option9;
			DirectionKind typeSelected = Category;

			// Removing drops only that item. Adding clears the other two pairs, and if the
			// previous selection was a full pair in another Category, it adds the whole new pair.
			if (items.Contains (item)) {
				items.Remove (item);
			} else {
				items.Add (item);
				switch (item) {
				case SyncKind.Idle:
				case SyncKind.Running:
					RemoveItem (SyncKind.Paused);
					RemoveItem (SyncKind.Stopped);
					RemoveItem (SyncKind.Success);
					RemoveItem (SyncKind.Failure);
					// Example: on an empty list typeSelected is Left and paired is true, so adding
					// Idle selects Idle and Running, while adding Paused selects Paused alone.
					if (typeSelected != DirectionKind.None && paired) {
						AddItem (SyncKind.Idle);
						AddItem (SyncKind.Running);
					}
					break;
				case SyncKind.Paused:
				case SyncKind.Stopped:
					RemoveItem (SyncKind.Idle);
					RemoveItem (SyncKind.Running);
					RemoveItem (SyncKind.Success);
					RemoveItem (SyncKind.Failure);
					if (typeSelected != DirectionKind.Left && paired) {
						AddItem (SyncKind.Paused);
						AddItem (SyncKind.Stopped);
					}
					break;
				case SyncKind.Success:
				case SyncKind.Failure:
					RemoveItem (SyncKind.Idle);
					RemoveItem (SyncKind.Running);
					RemoveItem (SyncKind.Paused);
					RemoveItem (SyncKind.Stopped);
					if (typeSelected != DirectionKind.Right && paired) {
						AddItem (SyncKind.Success);
						AddItem (SyncKind.Failure);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Position.Width and Position.Height act as left and top offsets, and Size.X and Size.Y as
		/// extents. Each axis is grown to at least TripleThird, clamped to a non-negative offset,
		/// then pulled back inside Simulation.Current.
		/// </summary>
		public void Reconcile (Stage stage)
		{
			if (Simulation != null && Simulation.Selected != null) {
				if (Simulation.Selected.Size.X < SessionState.TripleThird) {
					// For these stages the offset moves back by the amount of growth, which keeps
					// the far edge in place; for other stages the region grows forward.
					if (stage == Stage.Option7 || stage == Stage.Option1 || stage == Stage.Option3 || stage == Stage.Option5) {
						Simulation.Selected.Position.Width -= SessionState.TripleThird - Simulation.Selected.Size.X;
					}
					Simulation.Selected.Size.X = SessionState.TripleThird;
				}
				if (Simulation.Selected.Size.Y < SessionState.TripleThird) {
					if (stage == Stage.Option8 || stage == Stage.Option1 || stage == Stage.Option2) {
						Simulation.Selected.Position.Height -= SessionState.TripleThird - Simulation.Selected.Size.Y;
					}
					Simulation.Selected.Size.Y = SessionState.TripleThird;
				}
				if (Simulation.Selected.Position.Width < 0) {
					Simulation.Selected.Position.Width = 0;
				}
				if (Simulation.Selected.Position.Height < 0) {
					Simulation.Selected.Position.Height = 0;
				}

				// Example: with Current.X 100, an offset of 90 and a width of 30 overrun by 20, so
				// the offset becomes 70. A region wider than Current is cut to Current at offset
				// 0, which overrides the TripleThird minimum.
				if (Simulation.Selected.Position.Width + Simulation.Selected.Size.X > Simulation.Current.X) {
					if (Simulation.Selected.Size.X <= Simulation.Current.X) {
						Simulation.Selected.Position.Width -= Simulation.Selected.Position.Width + Simulation.Selected.Size.X - Simulation.Current.X;
					} else {
						Simulation.Selected.Position.Width = 0;
						Simulation.Selected.Size.X = Simulation.Current.X;
					}
				}
				if (Simulation.Selected.Position.Height + Simulation.Selected.Size.Y > Simulation.Current.Y) {
					if (Simulation.Selected.Size.Y <= Simulation.Current.Y) {
						Simulation.Selected.Position.Height -= Simulation.Selected.Position.Height + Simulation.Selected.Size.Y - Simulation.Current.Y;
					} else {
						Simulation.Selected.Position.Height = 0;
						Simulation.Selected.Size.Y = Simulation.Current.Y;
					}
				}

				// True only when the region covers Current exactly on both axes.
				Simulation.Selected.IsExpanded = Simulation.Selected.Size.X == Simulation.Current.X && Simulation.Selected.Size.Y == Simulation.Current.Y;
			}
		}

		/// <summary>
		/// The first pair with any member present decides, checked in the order Idle/Running,
		/// Paused/Stopped, Success/Failure; an empty list gives Option9, the same as Paused plus
		/// Stopped.
		/// </summary>
		public Sequence Combination {
			get {
				Sequence combination = Sequence.Default;
				if (HasItem (SyncKind.Idle) && HasItem (SyncKind.Running)) {
					combination = Sequence.Option3;
				} else if (HasItem (SyncKind.Idle) && !HasItem (SyncKind.Running)) {
					combination = Sequence.Option1;
				} else if (!HasItem (SyncKind.Idle) && HasItem (SyncKind.Running)) {
					combination = Sequence.Option2;
				} else if (HasItem (SyncKind.Paused) && HasItem (SyncKind.Stopped)) {
					combination = Sequence.Option9;
				} else if (HasItem (SyncKind.Paused) && !HasItem (SyncKind.Stopped)) {
					combination = Sequence.Option7;
				} else if (!HasItem (SyncKind.Paused) && HasItem (SyncKind.Stopped)) {
					combination = Sequence.Option8;
				} else if (HasItem (SyncKind.Success) && HasItem (SyncKind.Failure)) {
					combination = Sequence.Option6;
				} else if (HasItem (SyncKind.Success) && !HasItem (SyncKind.Failure)) {
					combination = Sequence.Option4;
				} else if (!HasItem (SyncKind.Success) && HasItem (SyncKind.Failure)) {
					combination = Sequence.Option5;
				} else {
					combination = Sequence.Option9;
				}
				return combination;
			}
		}

		/// <summary>
		/// Idle/Running results (Option1 to Option3) give None, Success/Failure results (Option4 to
		/// Option6) give Right, and all other results give Left.
		/// </summary>
		public DirectionKind Category {
			get {
				DirectionKind ttype = DirectionKind.Left;
				switch (Combination) {
				case Sequence.Option1:
				case Sequence.Option2:
				case Sequence.Option3:
					ttype = DirectionKind.None;
					break;
				case Sequence.Option4:
				case Sequence.Option5:
				case Sequence.Option6:
					ttype = DirectionKind.Right;
					break;
				default:
					ttype = DirectionKind.Left;
					break;
				}
				return ttype;
			}
		}

		public ScaleKind PanelKind {
			get {
				ScaleKind vt = ScaleKind.Default;
				switch (Category) {
				case DirectionKind.None:
					vt = ScaleKind.Large;
					break;
				case DirectionKind.Right:
					vt = ScaleKind.Small;
					break;
				}
				return vt;
			}
		}

		/// <summary>
		/// Derived from items rather than the Phase field: a lone Idle, Success or Paused gives
		/// Default, a lone partner gives Code1, and a full pair or an empty list gives Code2.
		/// </summary>
		public LevelKind PhaseFromCombination {
			get {
				LevelKind wsType;
				switch (Combination) {
				case Sequence.Option1:
				case Sequence.Option4:
				case Sequence.Option7:
					wsType = LevelKind.Default;
					break;
				case Sequence.Option2:
				case Sequence.Option5:
				case Sequence.Option8:
					wsType = LevelKind.Code1;
					break;
				default:
					wsType = LevelKind.Code2;
					break;
				}
				return wsType;
			}
		}

		/// <summary>
		/// Reads the Phase field, not PhaseFromCombination.
		/// </summary>
		public CategoryKind LeftStatus {
			get {
				CategoryKind sp;
				switch (Phase) {
				case LevelKind.Default:
					sp = CategoryKind.Code24;
					break;
				case LevelKind.Code1:
					sp = CategoryKind.Code25;
					break;
				default:
					sp = CategoryKind.Code26;
					break;
				}

				return sp;
			}
		}

		public CategoryKind RightStatus {
			get {
				CategoryKind sp;
				switch (Mode) {
				case StateKind.Code2:
					sp = CategoryKind.Code27;
					break;
				case StateKind.Code4:
					sp = CategoryKind.Code29;
					break;
				case StateKind.Code3:
					sp = CategoryKind.Code28;
					break;
				default:
					sp = CategoryKind.Default;
					break;
				}
				return sp;
			}
		}

		/// <summary>
		/// Code4 sets both HasPremium and HasSpecial, and Code1 sets neither; the Kind properties
		/// return FlagKind.Default when their flag is true and Code1 otherwise.
		/// </summary>
		public bool HasPremium {
			get {
				return Mode == StateKind.Code4 || Mode == StateKind.Code2;
			}
		}

		public FlagKind PremiumKind {
			get {
				return HasPremium ? FlagKind.Default : FlagKind.Code1;
			}
		}

		public bool HasSpecial {
			get {
				return Mode == StateKind.Code4 || Mode == StateKind.Code3;
			}
		}

		public FlagKind SpecialKind {
			get {
				return HasSpecial ? FlagKind.Default : FlagKind.Code1;
			}
		}

		/// <summary>
		/// Does nothing when the item is already present, which keeps the list free of duplicates.
		/// </summary>
		void AddItem (SyncKind item)
		{
			if (!items.Contains (item)) {
				items.Add (item);
			}
		}

		void RemoveItem (SyncKind item)
		{
			if (items.Contains (item)) {
				items.Remove (item);
			}
		}
	}
}
