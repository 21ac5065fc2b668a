/*
 * Holds the serialized settings of one actuator element and builds its settings rows. AdvanceCycle
 * and ToggleValve step the Cycle and Valve fields, and ProcessPhase and ValveDemand turn the
 * current values into display categories. The constructor sets the display flags and field
 * defaults, some of them taken from SessionState. Refresh then reads Threshold, Scale, session
 * sizes and host capability flags, so the bounds and the set of rows match the state at the moment
 * it runs.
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
	/// Each DataMember Name below is the key this field is stored under, so changing a Name changes
	/// the serialized form even when the C# field name stays the same.
	/// </summary>
	[DataContract(Name="ZUT")]
	public class Actuator : Presentation
	{

		/// <summary>
		/// Written directly on load, so IsDirty is not recomputed from the loaded state.
		/// </summary>
		[DataMember(Name="OE")]
		private RegionKind state;
		/// <summary>
		/// Null when no sensor is assigned.
		/// </summary>
		public ResultItem CurrentReading  { 
			// Reads Sensor.Value on every access, so the result follows changes to the assigned
			// sensor without being cached here.
			get { return Sensor == null ? null : Sensor.Value;}
		}
		/// <summary>
		/// Maps the cycle to a display category. Code2 and any unlisted value fall to Code33.
		/// </summary>
		public CategoryKind ProcessPhase 
		{
			get 
			{
				// AdvanceCycle passes through values this switch does not list. For example, one
				// step from Default lands on Code2, which falls to the default arm, so
				// ProcessPhase reports Code33 for that step.
				switch (Cycle)
				{
				case LevelKind.Default: return CategoryKind.Code30;
				case LevelKind.Code1: return CategoryKind.Code31;
				case LevelKind.Code3: return CategoryKind.Code32;
				default: return CategoryKind.Code33;
				}
			}
		}
		/// <summary>
		/// Steps Default → Code2 → Code1. After Code1 it goes to Code3 only if the host supports
		/// the extended cycle, otherwise back to Default. Code3 and any other value return to
		/// Default.
		/// </summary>
		public void AdvanceCycle()
		{
			switch (Cycle)
			{
			case LevelKind.Default:
				Cycle = LevelKind.Code2;
				break;
			case LevelKind.Code2:
				Cycle = LevelKind.Code1;
				break;
			case LevelKind.Code1:
				// The host flag is read at the moment of each step. With support, four calls from
				// Default go Code2, Code1, Code3, Default; without it, three calls (Code2, Code1,
				// Default) complete the loop.
				Cycle = SessionState.Host.SupportsExtendedCycle ? LevelKind.Code3 : LevelKind.Default;
				break;
			default:
				Cycle = LevelKind.Default;
				break;
			}
		}
		/// <summary>
		/// Option1 and Option2 map to their own categories. Every other valve value maps to
		/// Default.
		/// </summary>
		public CategoryKind ValveDemand 
		{
			get 
			{
				// Listing default first does not change matching, because C# picks the case by
				// value. Option1 and Option2 still reach their own arms whatever the label order.
				switch (Valve)
				{
				default: return CategoryKind.Default;
				case Phase.Option1: return CategoryKind.Code34;
				case Phase.Option2: return CategoryKind.Code35;
				}
			}
		}
		/// <summary>
		/// Option1 goes to Option2, and anything else, Option2 included, goes to Option1. Two calls
		/// from an unknown value end at Option2.
		/// </summary>
		public void ToggleValve()
		{
			// After the first call, repeated calls alternate between Option1 and Option2, so
			// ValveDemand alternates between Code34 and Code35.
			switch (Valve)
			{
			case Phase.Option1:
				Valve =Phase.Option2;
				break;
			default:
				Valve=Phase.Option1;
				break;
			}
		}
		/// <summary>
		/// Same rule as Controller: dirty exactly when the state is Header.
		/// </summary>
		public RegionKind State 
		{
			get{return state;}
			set
			{
				state = value;
				// Runs on every assignment, even one that repeats the current value, so assigning
				// Header again sets IsDirty to true again.
				IsDirty = state == RegionKind.Header;
			}
		}
		[DataMember(Name="OU")]
		public double HighSetpoint;

		[DataMember(Name="IU")]
		public double LowSetpoint;

		[DataMember(Name="AU")]
		public ColorKind PhaseMode;

		[DataMember(Name="EIT")]
		public ThemeState Indicator;
		/// <summary>
		/// Read by Refresh as the Weight of the Locked styled row. The constructor sets it to 1.
		/// </summary>
		[DataMember(Name="YOT")]
		public double Scale;

		[DataMember(Name="IIT")]
		public bool IsBypassed;

		[DataMember(Name="ZSE")]
		public Profile Probe;

		[DataMember(Name="YSE")]
		public bool AlarmActive;

		[DataMember(Name="UVE")]
		public bool AutoReset;

		/// <summary>
		/// Refresh derives the Overdue range from this value, so a Threshold of 0 gives a range
		/// from 0 to 0.
		/// </summary>
		[DataMember(Name="OVE")]
		public double Threshold;

		[DataMember(Name="IVE")]
		public bool Latched;

		[DataMember(Name="YYI")]
		public double Timeout;

		[DataMember(Name="ZYI")]
		public bool TimerEnabled;

		[DataMember(Name="TUI")]
		public double Tolerance2;
		[DataMember(Name="SUI")]
		public bool ToleranceEnabled;

		[DataMember(Name="OW")]
		public double Limit;
		[DataMember(Name="UW")]
		public bool LimitEnabled;

		[DataMember(Name="XUT")]
		public RangeTracker Source;

		/// <summary>
		/// CurrentReading reads through this field and returns null while it is unset.
		/// </summary>
		[DataMember(Name="EUT")]
		public AmountNode Sensor;

		[DataMember(Name="WYE")]
		public int Address;

		/// <summary>
		/// Changed by AdvanceCycle and read by ProcessPhase. Its starting value depends on the host
		/// check in the constructor.
		/// </summary>
		[DataMember(Name="TOT")]
		public LevelKind Cycle;
		/// <summary>
		/// Changed by ToggleValve and read by ValveDemand. It starts at Option1.
		/// </summary>
		[DataMember(Name="IOT")]
		public Phase Valve;

		[DataMember(Name="IXS")]
		public bool IsEnabled;

		/// <summary>
		/// Passes FieldKind.Code4 to the base type. The body sets the display flags first and then
		/// the field defaults.
		/// </summary>
		public Actuator():base(FieldKind.Code4)
		{
			// The constraint collection is replaced with an empty one before any rows are added.
			Constraints = new RecordCollection();
			ShowsLabels = false;
			BackgroundPaint = Flag.Off;
			FrameStyleSetting = DalraVel.Alignment.Center;
			BorderStyle = DalraVel.Alignment.Center;

			// Takes whatever DefaultProfile returns when the actuator is constructed.
			Probe = ProfileManager.DefaultProfile;
			AutoReset = false;
			// One quarter of the session unit size. Refresh later offers Threshold/4 to
			// Threshold*4 for the Overdue row; for example, a unit size of 40 gives 10, so the
			// range is 2.5 to 40.
			Threshold = SessionState.UnitSize/4;
			Latched = false;

			Timeout = 10;
			Tolerance2 = 1.5;

			Limit = 0;
			Scale = 1;
			// A new ThemeState is created for each actuator, so two instances never hold the same
			// indicator object from construction.
			Indicator = new ThemeState{ Color = ColorPalette.GetColor(LifeKind.Reset), Mode = ToggleState.Inactive, Kind = ChangeKind.None};

			// Follows the same host check as AdvanceCycle, so a new actuator starts at Code3 when
			// the extended cycle is supported.
			Cycle = SessionState.Host.SupportsExtendedCycle ? LevelKind.Code3 : LevelKind.Default;
			Valve = Phase.Option1;

			IsEnabled = false;
		}

		/// <summary>
		/// Row order here is the on-screen order. Some rows depend on host capabilities, so the row
		/// count varies between hosts.
		/// </summary>
		public override void Refresh ()
		{
			// The left side receives 24 AddLeftConstraint calls on every host, because none of
			// them depends on a capability flag. Most groups here are a run of options closed by a
			// read-only row of one category.
			AddLeftConstraint (new SimpleOption{ 
					Tag = ErrorKind.Corrupt, 
					Status = ResultCode.Code78, 
					Policy = DalraVel.Kind.Option2 
				});
			AddLeftConstraint (new SimpleOption{ 
					Tag = ErrorKind.Corrupt, 
					Status = ResultCode.Code66, 
					Policy = DalraVel.Kind.Option2 
				});
			AddLeftConstraint (new SimpleOption{ 
					Tag = ErrorKind.Corrupt, 
					Status = ResultCode.Code65, 
					Policy = DalraVel.Kind.Option2 
				});
			AddLeftConstraint (new SimpleOption{ 
					Tag = ErrorKind.Corrupt, 
					Status = ResultCode.Code68, 
					Policy = DalraVel.Kind.Option2 
				});
			AddLeftConstraint (new ReadOnlyItem{ 
					Tag = ErrorKind.Corrupt, 
					Status = ResultCode.Code102, 
					Category = ContentKind.Anchor, 
					Level = ContentKind.Root 
				});


			// These three options have no read-only row of their own. The one after them uses
			// Option3 as its policy, unlike its neighbours, which use Option2.
			AddLeftConstraint (new SimpleOption{
					Tag = ErrorKind.NotFound, 
					Status = ResultCode.Code103, 
					Policy = DalraVel.Kind.Option2 
				});

			AddLeftConstraint (new SimpleOption{
					Tag = ErrorKind.NotFound, 
					Status = ResultCode.Code81, 
					Level = ContentKind.Vector, 
					Policy = DalraVel.Kind.Option2 
				});
			AddLeftConstraint (new SimpleOption{
					Tag = ErrorKind.NotFound, 
					Status = ResultCode.Code30, 
					Policy = DalraVel.Kind.Option3 
				});
			// Upper bound comes from the session default height, read each time Refresh runs.
			AddLeftConstraint (new RangeItem{
					Tag = ErrorKind.None, 
					Category = ContentKind.OwnerY, 
					Rank = 1,
					Minimum = 0,
					Maximum = SessionState.DefaultHeight, 
					Mode = FlagKind.Code1
				});
			// Closes the OwnerY group that starts with the range row just above it.
			AddLeftConstraint (new ReadOnlyItem{
					Tag = ErrorKind.None, 
					Level = ContentKind.Root, 
					Status = ResultCode.Code102, 
					Category = ContentKind.OwnerY 
				});



			// Four options followed by a read-only Bucket row. The Slot group just below follows
			// the same shape.
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code89, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code90, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code91, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code92, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Bucket});

			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code94, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code95, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code96, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code97, Policy = DalraVel.Kind.Option2});
			AddLeftConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Slot});


			// Index is set equal to MaxIndex, so this option starts at its top index of 3.
			AddLeftConstraint (new SimpleOption{
					Tag = ErrorKind.NotFound, 
					Status = ResultCode.Code58, 
					MaxIndex = 3,
					Index = 3,
					Policy = DalraVel.Kind.Option2 
				});
			// This 0 to 100 Delta range has Step 0. The label row that follows shares the Delta
			// category.
			AddLeftConstraint (new RangeItem{
					Tag = ErrorKind.None, 
					Category = ContentKind.Delta, 
					Minimum = 0,
					Maximum = 100, 
					Step = 0, 
					Mode = FlagKind.Code1
				});
			AddLeftConstraint(new LabelItemBase{
					Tag = ErrorKind.None, 
					Category = ContentKind.Delta,
					Policy = DalraVel.Kind.Option2 
				});
			// Ends the left side with an enabled row whose Category and Level are both Hash. The
			// top and right sides end the same way with Parent and Stack.
			AddLeftConstraint(new SimpleOption{Tag = ErrorKind.Denied, Status = ResultCode.Code67, Category = ContentKind.Hash, Level = ContentKind.Hash, IsEnabled = true});

			// The top side always gets 26 rows. It gets up to 33 when the host supports the valve
			// (1 row), tolerance (3 rows) and limit (3 rows).
			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code40, Policy = DalraVel.Kind.Option2});
			// The Overflow range runs from 1 to 2 with Step 0. The read-only Overflow row after it
			// is tagged Full rather than None.
			AddTopConstraint(new RangeItem{Tag = ErrorKind.None, Category = ContentKind.Overflow, Minimum = 1,Maximum = 2, Step = 0 , Mode = FlagKind.Code1});
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.Full, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Overflow});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code43, Policy = DalraVel.Kind.Option2});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code44, Policy = DalraVel.Kind.Option2});
			// Shown only when the host supports the valve.
			if(SessionState.Host.SupportsValve) AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code45, Policy = DalraVel.Kind.Option2});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code42, Policy = DalraVel.Kind.Option2});


			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code46, Policy = DalraVel.Kind.Option2});
			// Bounds are computed from the Threshold value at refresh time, so they move when
			// Threshold changes.
			AddTopConstraint(new RangeItem{Tag = ErrorKind.None, Category = ContentKind.Overdue,Minimum = Threshold/4, Maximum = Threshold*4, Mode = FlagKind.Code1});
			// Pairs with the Overdue range above it, in the same way as the read-only rows for the
			// Cursor, Child and OwnerW ranges.
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Overdue});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code74, Policy = DalraVel.Kind.Option2});	
			// Upper bound is twice the session unit size.
			AddTopConstraint(new RangeItem{Tag = ErrorKind.None, Category = ContentKind.Cursor, Minimum = 0,Maximum = SessionState.UnitSize*2, Mode = FlagKind.Code1});
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Cursor});

			// These three rows appear together or not at all.
			if (SessionState.Host.SupportsTolerance)
			{
				AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code63, Policy = DalraVel.Kind.Option2});
				AddTopConstraint(new RangeItem{Tag = ErrorKind.None, Category = ContentKind.Child, Minimum = 1,Maximum = 3, Mode = FlagKind.Code1});
				AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Child});
			}

			// Limit rows are shown only when the host supports a limit.
			if (SessionState.Host.SupportsLimit)
			{
				AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code26, Policy = DalraVel.Kind.Option2});
				AddTopConstraint(new RangeItem{Tag = ErrorKind.None, Category = ContentKind.OwnerW, Minimum = 0,Maximum = 100, Mode = FlagKind.Code1});
				AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.OwnerW});
			}

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code22, Policy = DalraVel.Kind.Option2});
			// Weight takes the Scale value at the moment Refresh runs.
			AddTopConstraint(new StyledItem{ Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Locked,Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Code1, Weight = Scale});
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Locked});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code20, Policy = DalraVel.Kind.Option2});
			// Weight takes StartScale as it is when Refresh runs. Unlike the Locked row, this row
			// also sets EndAnchor.
			AddTopConstraint(new StyledItem{ Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Busy,Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Code1, EndAnchor = FlagKind.Default, Weight = StartScale});
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Busy});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code1, Policy = DalraVel.Kind.Option2});
			AddTopConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code2, Policy = DalraVel.Kind.Option2});
			// Weight and Spread are copied from HeadStop at refresh time. The Number row below
			// does the same with TailStop.
			AddTopConstraint(new StyledItem{ Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Text,Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Default, EndOffset = 1,Weight = HeadStop.Weight, Spread = HeadStop.Spread});
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Text});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code3, Policy = DalraVel.Kind.Option2});
			AddTopConstraint(new StyledItem{ Scope = ChannelKind.Code2, Tag = ErrorKind.None, Category = ContentKind.Number,Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Default, EndOffset = 1,Weight = TailStop.Weight, Spread = TailStop.Spread});
			AddTopConstraint(new ReadOnlyItem{Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Number});

			AddTopConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code67, Category = ContentKind.Parent, Level = ContentKind.Parent, IsEnabled = true});

			// The right side always gets 11 rows, with no capability checks.
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code73, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code72, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code64, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code16, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code32, Policy = DalraVel.Kind.Option2});

			AddRightConstraint(new SimpleOption{Tag = ErrorKind.Warning, Status = ResultCode.Code104, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code59, Policy = DalraVel.Kind.Option2});
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code62, Category = ContentKind.Scope, Policy = DalraVel.Kind.Option2});
			// The Scope range runs from 0 to 20 with Step 0. The options Code62 and the read-only
			// row beside it share the Scope category.
			AddRightConstraint(new RangeItem{Tag = ErrorKind.None, Category = ContentKind.Scope, Minimum = 0,Maximum = 20, Step = 0 , Mode = FlagKind.Code1});
			AddRightConstraint(new ReadOnlyItem{Tag = ErrorKind.Full, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Scope});

			// Final row of the right side, enabled, with both its Category and its Level set to
			// Stack.
			AddRightConstraint(new SimpleOption{Tag = ErrorKind.NotFound, Status = ResultCode.Code67, Category = ContentKind.Stack, Level = ContentKind.Stack, IsEnabled = true});
		}
	}
}
