/*
 * Defines a serializable Controller presentation that keeps heating and cooling flags mutually
 * exclusive and ties them to a phase colour and a two-valued State. ToggleHeating and
 * ToggleCooling flip one flag, clear the other when it turns on, then run UpdateOutputs, which
 * derives PhaseMode, State and SavedPhase from the flags. CycleState works the other way, deriving
 * the flags from State and SavedPhase. Whenever both flags end off, PhaseMode is stored in
 * SavedPhase so the next switch to Header can restore it. Refresh fills the four sides of the base
 * presentation with constraint items, two of which copy the setpoints.
 */
using System;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.Serialization;

namespace DalraVel
{
	/// <summary>
	/// Serialized names come from the Name values, not the C# member names, so renaming a member
	/// keeps the wire format while changing a Name breaks it.
	/// </summary>
	[DataContract(Name="UAO")]
	public class Controller : Presentation
	{
		[DataMember(Name="OTE")] 
		public ReadMode Mode;

		/// <summary>
		/// The backing field itself is the data member, so deserialization writes it directly
		/// without running the State setter and leaves IsDirty untouched.
		/// </summary>
		[DataMember(Name="OE")]
		private RegionKind state;
		/// <summary>
		/// Not serialized; null when no Sensor is attached, otherwise Sensor.Value read on each
		/// access.
		/// </summary>
		public ResultItem CurrentReading { 
			get { return Sensor == null ? null : Sensor.Value;}
		}
		public RegionKind State 
		{
			get{return state;}
			set {
				state = value;
				// IsDirty is true only in Header; Body or any other value clears it.
				IsDirty = state == RegionKind.Header;
			}
		}

		/// <summary>
		/// Copied by value into the Step of the Queue RangeItem each time Refresh runs, so a later
		/// change shows only after another Refresh.
		/// </summary>
		[DataMember(Name="OU")]
		public double HighSetpoint;

		/// <summary>
		/// Copied into the Step of the Wide RangeItem in Refresh, like HighSetpoint.
		/// </summary>
		[DataMember(Name="IU")]
		public double LowSetpoint;

		[DataMember(Name="AU")]
		public ColorKind PhaseMode;

		/// <summary>
		/// Holds the PhaseMode that was in force when both outputs last went off; CycleState
		/// restores it on entering Header.
		/// </summary>
		[DataMember(Name="ZEO")]
		public ColorKind SavedPhase;

		[DataMember(Name="IAO")]
		public TextNode Sensor;

		[DataMember(Name="EAO")]
		public bool Armed;

		[DataMember(Name="AAO")]
		public double Gain;

		[DataMember(Name="UUO")]
		public bool HeatingEnabled;

		[DataMember(Name="XUE")]
		public bool CoolingEnabled;

		[DataMember(Name="WXO")]
		public bool LockEnabled;

		[DataMember(Name="IXO")]
		public bool BypassEnabled;


		public void ToggleHeating()
		{
			HeatingEnabled=!HeatingEnabled;
			// Clearing cooling first makes UpdateOutputs take the heating branch; turning heating
			// off leaves CoolingEnabled as it was, so a still-set cooling flag selects the cooling
			// branch.
			if (HeatingEnabled) CoolingEnabled = false;
			UpdateOutputs();
		}
		public void ToggleCooling()
		{
			CoolingEnabled = !CoolingEnabled;
			// Mirror of ToggleHeating with the roles of the two flags swapped.
			if (CoolingEnabled) HeatingEnabled = false;
			UpdateOutputs();
		}
		/// <summary>
		/// Does not call UpdateOutputs, so entering Body leaves PhaseMode as it was instead of
		/// resetting it to Default.
		/// </summary>
		public void CycleState()
		{
			// Header becomes Body, and any other value, Body included, becomes Header.
			State =State==RegionKind.Header? RegionKind.Body : RegionKind.Header;
			if (State==RegionKind.Header)
			{
				PhaseMode = SavedPhase;
				// A SavedPhase of Default falls back to Alpha, so the flags always get set here; a
				// phase other than Alpha or Blue leaves both flags unchanged.
				if (PhaseMode == ColorKind.Default) PhaseMode = ColorKind.Alpha;
				if (PhaseMode == ColorKind.Alpha) {CoolingEnabled=true;HeatingEnabled=false;}
				else if (PhaseMode == ColorKind.Blue) {HeatingEnabled=true;CoolingEnabled=false;}
			}
			else if (State==RegionKind.Body)
			{
				// Saves the phase before switching both outputs off so the next cycle into Header
				// restores the same direction.
				SavedPhase = PhaseMode;
				CoolingEnabled = false; HeatingEnabled = false;
			}
		}
		/// <summary>
		/// Passes FieldKind.Code5 to the base; State is set through the property so IsDirty starts
		/// false.
		/// </summary>
		public Controller():base(FieldKind.Code5)
		{
			ShowsLabels = false;
			Mode = ReadMode.Read;
			BackgroundPaint = Flag.Off;
			FrameStyleSetting = DalraVel.Alignment.Center;
			BorderStyle = DalraVel.Alignment.Center;

			PhaseMode = ColorKind.Default;
			HighSetpoint = 5;
			LowSetpoint = 7;

			State = RegionKind.Body;

			Gain = 1;
		}

		/// <summary>
		/// Adds entries to the left, top, right and bottom in the order written, reading the
		/// setpoints and several base members at call time.
		/// </summary>
		public override void Refresh()
		{
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.Corrupt, Status = ResultCode.Code78, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.Corrupt, Status = ResultCode.Code66, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.Corrupt, Status = ResultCode.Code68, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new ReadOnlyItem{Tag = ErrorKind.Corrupt, Status = ResultCode.Code102, Category = ContentKind.Anchor, Level = ContentKind.Root});

			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code85, Policy = DalraVel.Kind.Option3});
			// Range 3 to 120, stepping by the current HighSetpoint.
			AddLeftConstraint(new RangeItem{Tag = ErrorKind.Timeout, Category = ContentKind.Queue, Minimum = 3,Maximum = 120, Step = HighSetpoint, Mode = FlagKind.Code1});
			AddLeftConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Queue});

			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code31, Policy = DalraVel.Kind.Option3});
			// Same range as the Queue item, stepping by LowSetpoint instead.
			AddLeftConstraint(new RangeItem{Tag = ErrorKind.Timeout, Category = ContentKind.Wide, Minimum = 3,Maximum = 120, Step = LowSetpoint, Mode = FlagKind.Code1});
			AddLeftConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Wide});

			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code89, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code90});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code91});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code92});
			AddLeftConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Bucket});

			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code94, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code95});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code96});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code97});
			AddLeftConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Slot});

			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.Denied, Status = ResultCode.Code67, Category = ContentKind.Hash, Level = ContentKind.Hash, IsEnabled = true});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code131, Policy = DalraVel.Kind.Option2});
			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code132, Policy = DalraVel.Kind.Option2});
			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code103, Policy = DalraVel.Kind.Option2});
			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code81, Level = ContentKind.Vector, Policy = DalraVel.Kind.Option2});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code20, Policy = DalraVel.Kind.Option2});
			// Weight takes the current value of StartScale.
			AddTopConstraint(new StyledItem{ Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Busy,Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Code1, EndAnchor = FlagKind.Default, Weight = StartScale});
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Busy});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code12, Policy = DalraVel.Kind.Option2});
			// Range from 0 to 1 with no Step set.
			AddTopConstraint(new RangeItem{Tag = ErrorKind.None, Category = ContentKind.Account, Minimum = 0,Maximum =1   , Mode = FlagKind.Code1});
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Account});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code1, Policy = DalraVel.Kind.Option2});
			AddTopConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code2, Policy = DalraVel.Kind.Option2});
			// Weight and Spread come from HeadStop; the matching Number item below reads TailStop.
			AddTopConstraint(new StyledItem{ Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Text,Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Default, EndOffset = 1,Weight = HeadStop.Weight, Spread = HeadStop.Spread});
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Text});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code3, Policy = DalraVel.Kind.Option2});
			AddTopConstraint(new StyledItem{ Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Number,Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Default, EndOffset = 1,Weight = TailStop.Weight, Spread = TailStop.Spread});
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Number});

			AddTopConstraint(new SimpleOption{Mode=FlagKind.Code1, Tag = ErrorKind.NotFound, Status = ResultCode.Code67, Category = ContentKind.Parent, Level = ContentKind.Parent, IsEnabled = true});

			AddRightConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code73, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code72, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code64, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code32, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code86, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code87, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code88, Policy = DalraVel.Kind.Option2});

			AddRightConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code104, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code59, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code62, Category = ContentKind.Scope, Policy = DalraVel.Kind.Option2});
			// Range 0 to 20 with Step set explicitly to 0.
			AddRightConstraint(new RangeItem{Tag = ErrorKind.None, Category = ContentKind.Scope, Minimum = 0,Maximum = 20, Step = 0 , Mode = FlagKind.Code1});
			AddRightConstraint(new ReadOnlyItem{Tag = ErrorKind.Full, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Scope});

			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code67, Category = ContentKind.Stack, Level = ContentKind.Stack, IsEnabled = true});

			AddBottomConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code77, Policy = DalraVel.Kind.Option2});
			AddBottomConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code76, Policy = DalraVel.Kind.Option2});
			AddBottomConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code58, Policy = DalraVel.Kind.Option2});
			// The only bottom entry that is a plain LabelItemBase, carrying just a tag and a
			// category.
			AddBottomConstraint(new LabelItemBase{Tag = ErrorKind.NotFound, Category = ContentKind.Delta});
			AddBottomConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code67, Category = ContentKind.Icon, Level = ContentKind.Icon, IsEnabled = true});
		}
		/// <summary>
		/// Derives phase and state from the flags, checking heating first, so if both are set
		/// heating wins and cooling is cleared.
		/// </summary>
		void UpdateOutputs()
		{
			if (HeatingEnabled)
			{
				PhaseMode = ColorKind.Blue;
				// Body when IsFadeEnabled is set, otherwise Header; going through the property
				// keeps IsDirty in step.
				State = IsFadeEnabled ? RegionKind.Body : RegionKind.Header;
				CoolingEnabled = false;			
			}	
			else if (CoolingEnabled)
			{
				PhaseMode = ColorKind.Alpha;
				State = IsFadeEnabled ? RegionKind.Body : RegionKind.Header;
				HeatingEnabled = false;
			}	
			else
			{
				// Saving before the reset lets CycleState restore it; for example, turning heating
				// off while cooling is off saves Blue, sets Default and Body, and the next
				// CycleState returns to Header with Blue and heating on.
				SavedPhase = PhaseMode;
				PhaseMode = ColorKind.Default;
				State = RegionKind.Body;
			}
		}
	}

	[DataContract(Name="OZO")]
	public class SecondaryController : Presentation
	{
		/// <summary>
		/// Differs from the base only by passing FieldKind.Code13.
		/// </summary>
		public SecondaryController():base(FieldKind.Code13)
		{
		}
	}

}
