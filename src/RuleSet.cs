/*
 * Defines serializable presentation records and two rule classes whose Refresh methods build their
 * option layouts. Every class here derives from Presentation and passes its own FieldKind code to
 * the base constructor. PayloadRecord, EmptyRecord, DefaultRecord and TargetRecord add at most one
 * serialized member each. RuleSet and ScaleRule set defaults in their constructors; Refresh then
 * reads those fields, plus inherited ones such as StartScale, HeadStop and TailStop, into new
 * items for the left, top and right constraint runs. The short DataContract and DataMember names
 * are what get serialized, so a C# member can be renamed without changing stored data as long as
 * its Name stays the same.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DalraVel
{

    /// <summary>
    /// Wraps a single ValueNode, stored under the contract member name VV. The constructor does
    /// nothing except give the base the Code12 kind.
    /// </summary>
    [DataContract(Name = "XV")]
    public class PayloadRecord : Presentation
    {
        [DataMember(Name = "VV")]
        public ValueNode Data;
        public PayloadRecord() : base(FieldKind.Code12)
        {
        }
    }

    /// <summary>
    /// Has no members of its own. It differs from the other records only by its contract name and
    /// the Code15 kind it passes to the base.
    /// </summary>
    [DataContract(Name = "XY")]
    public class EmptyRecord : Presentation
    {
        public EmptyRecord() : base(FieldKind.Code15)
        {
        }
    }

    /// <summary>
    /// Holds a mode, a profile, flags, a size limit, two weights and two theme ranges. Refresh
    /// turns these settings into left, top and right constraint items. Only members marked
    /// DataMember are serialized, under their short names.
    /// </summary>
    [DataContract(Name = "VTS")]
    public class RuleSet : Presentation
    {
        /// <summary>
        /// MinSize and MaxSize clamp Limit in the constructor and bound the Overdue range in
        /// Refresh. They are static and writable, so a change affects every RuleSet built or
        /// refreshed afterwards, but not items that already exist.
        /// </summary>
        public static double MinSize = 8;
        public static double MaxSize = 100;
        /// <summary>
        /// Changed through ToggleMode, where SourceKind2.Default serves as the state with no mode
        /// selected.
        /// </summary>
        [DataMember(Name = "UOE")]
        public SourceKind2 Mode;
        [DataMember(Name = "ZSE")]
        public Profile Strategy;
        [DataMember(Name = "YSE")]
        public bool IsPaused;
        [DataMember(Name = "UVE")]
        public bool IsActive;
        /// <summary>
        /// The constructor keeps this between MinSize and MaxSize. Refresh uses it as the Step of
        /// the Overdue range.
        /// </summary>
        [DataMember(Name = "OVE")]
        public double Limit;
        [DataMember(Name = "IVE")]
        public bool IsCapped;
        /// <summary>
        /// Starts at 1.0. Refresh copies it into the Weight of the styled item with Category
        /// Closed.
        /// </summary>
        [DataMember(Name = "AUT")]
        public double Weight3;
        /// <summary>
        /// Starts at 1.0. Refresh copies it into the Weight of the styled item with Category
        /// Unknown.
        /// </summary>
        [DataMember(Name = "ZOT")]
        public double Scale;
        [DataMember(Name = "VIT")]
        public bool IsInverted;
        /// <summary>
        /// PrimaryRange and SecondaryRange start with identical values but are separate ThemeState
        /// objects, so changing one leaves the other as it is.
        /// </summary>
        [DataMember(Name = "SIT")]
        public ThemeState PrimaryRange;
        [DataMember(Name = "TIT")]
        public bool IsFixed;
        [DataMember(Name = "UIT")]
        public ThemeState SecondaryRange;
        /// <summary>
        /// These defaults apply only to instances created with new. DataContractSerializer creates
        /// objects without running constructors, so a deserialized RuleSet has only what was stored
        /// under its DataMember names.
        /// </summary>
        public RuleSet() : base(FieldKind.Code14)
        {
            // Each instance gets a fresh RecordCollection, so two rule sets never share one
            // constraint list through this assignment.
            Constraints = new RecordCollection();
            ShowsLabels = false;
            // Strategy takes whatever ProfileManager.DefaultProfile holds at the moment this
            // constructor runs.
            Strategy = ProfileManager.DefaultProfile;
            IsPaused = false;
            // The inner Min caps a quarter of UnitSize at MaxSize, and the outer Max raises it to
            // at least MinSize. With the default bounds, UnitSize 200 gives 50, UnitSize 16 gives
            // 4 raised to 8, and UnitSize 600 gives 150 capped at 100.
            Limit = Math.Max(Math.Min(MaxSize, SessionState.UnitSize / 4), MinSize);
            IsCapped = false;
            Weight3 = 1.0;
            // PrimaryRange starts inactive with no change kind and the palette colour for
            // LifeKind.Reset.
            PrimaryRange = new ThemeState()
            {
                Color = ColorPalette.GetColor(LifeKind.Reset),
                Mode = ToggleState.Inactive,
                Kind = ChangeKind.None,
            };
            Scale = 1.0;
            SecondaryRange = new ThemeState()
            {
                Color = ColorPalette.GetColor(LifeKind.Reset),
                Mode = ToggleState.Inactive,
                Kind = ChangeKind.None,
            };
            // A new rule set starts with Visibility Off.
            Visibility = Switch.Off;
        }

        /// <summary>
        /// Builds three runs of items, left then top then right, each in the order written. Double
        /// fields such as Limit, Weight3 and Scale are copied into the items at the moment Refresh
        /// runs, so later changes reach the layout only through another Refresh. In the top and
        /// right runs, each range or styled item is followed by a Code102 ReadOnlyItem with the
        /// same Category. Each run ends with a Code67 option whose Category equals its Level: Hash,
        /// Parent and Stack.
        /// </summary>
        public override void Refresh()
        {
            // Most left-run options carry Tag NotFound, IsSelected3 true and Policy Option2. The
            // options further down that differ from this are commented where they appear.
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code124,
                IsSelected3 = true,
                Policy = DalraVel.Kind.Option2
            });
            // The left-run ReadOnlyItems use Level Root, with Categories Leaf, Edge and Origin.
            // The top and right runs use Level Index instead.
            AddLeftConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code102,
                Level = ContentKind.Root,
                Category = ContentKind.Leaf
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code6,
                IsSelected3 = true,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code7,
                IsSelected3 = true,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code8,
                IsSelected3 = true,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code102,
                Level = ContentKind.Root,
                Category = ContentKind.Edge
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code28,
                IsSelected3 = true,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code27,
                IsSelected3 = true,
                Policy = DalraVel.Kind.Option2
            });
            // Unlike its neighbours, this option also sets Mode to FlagKind.Code1.
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code75,
                Mode = FlagKind.Code1,
                IsSelected3 = true,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code122,
                IsSelected3 = true,
                Policy = DalraVel.Kind.Option2
            });
            // This option and the next name Code122 as their InitialStatus, which is the Status of
            // the option just above them. They set Mode Code1 and give no Policy or IsSelected3.
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code71,
                InitialStatus = ResultCode.Code122,
                Mode = FlagKind.Code1
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code17,
                InitialStatus = ResultCode.Code122,
                Mode = FlagKind.Code1
            });
            AddLeftConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code102,
                Level = ContentKind.Root,
                Category = ContentKind.Origin
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code69,
                IsSelected3 = true,
                Policy = DalraVel.Kind.Option2
            });
            // Code39 and Code38 keep Policy Option2 but leave IsSelected3 unset, unlike the
            // earlier left options.
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code39,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code38,
                Policy = DalraVel.Kind.Option2
            });
            // Closes the left run. It sets Route and Mode to their Default values, uses Hash for
            // both Category and Level, and is enabled.
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Route = PhaseKind.Default,
                Mode = FlagKind.Default,
                Status = ResultCode.Code67,
                Category = ContentKind.Hash,
                Level = ContentKind.Hash,
                IsEnabled = true,
            });
            // The top run begins here. It alternates label options with range or styled items, and
            // each of those items is paired with a read-only item.
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code40,
                Policy = DalraVel.Kind.Option2
            });
            // Overflow range from 1.0 to 2.0 with Step 0.0 and Mode Code1. The next item shows its
            // Overflow value as read-only.
            AddTopConstraint(new RangeItem()
            {
                Tag = ErrorKind.NotFound,
                Category = ContentKind.Overflow,
                Minimum = 1.0,
                Maximum = 2.0,
                Step = 0.0,
                Mode = FlagKind.Code1
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.NotFound,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Overflow
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code42,
                Policy = DalraVel.Kind.Option2
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code46,
                Policy = DalraVel.Kind.Option2
            });
            // Bounds come from the static MinSize and MaxSize, and the step comes from Limit. With
            // defaults and UnitSize 200 this gives 8 to 100 with step 50. If the static bounds
            // change after construction, Limit is not clamped again, so it can fall outside them.
            AddTopConstraint(new RangeItem()
            {
                Tag = ErrorKind.NotFound,
                Category = ContentKind.Overdue,
                Minimum = MinSize,
                Maximum = MaxSize,
                Step = Limit,
                Mode = FlagKind.Code1,
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.NotFound,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Overdue
            });
            // Code20 is one of the options tagged Warning rather than NotFound, like Code1, Code2
            // and Code3 below.
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code20,
                Policy = DalraVel.Kind.Option2
            });
            // Busy is the only styled item here that sets EndAnchor. Its Weight is the inherited
            // StartScale, read when Refresh runs.
            AddTopConstraint(new StyledItem()
            {
                Scope = ChannelKind.Code2,
                Tag = ErrorKind.None,
                Category = ContentKind.Busy,
                Phase2 = ChangeKind.Added,
                StartAnchor = FlagKind.Code1,
                EndAnchor = FlagKind.Default,
                Weight = StartScale,
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.None,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Busy
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code24,
                Policy = DalraVel.Kind.Option2
            });
            // Gets a copy of Weight3. Changing Weight3 later does not update this item until
            // Refresh runs again.
            AddTopConstraint(new StyledItem()
            {
                Scope = ChannelKind.Code2,
                Tag = ErrorKind.NotFound,
                Category = ContentKind.Closed,
                Phase2 = ChangeKind.Added,
                StartAnchor = FlagKind.Code1,
                Weight = Weight3,
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.NotFound,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Closed
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code25,
                Policy = DalraVel.Kind.Option2
            });
            // Gets a copy of Scale, just as the Closed item gets Weight3.
            AddTopConstraint(new StyledItem()
            {
                Scope = ChannelKind.Code2,
                Tag = ErrorKind.NotFound,
                Category = ContentKind.Unknown,
                Phase2 = ChangeKind.Added,
                StartAnchor = FlagKind.Code1,
                Weight = Scale,
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.NotFound,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Unknown
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code1,
                Policy = DalraVel.Kind.Option2
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code2,
                Policy = DalraVel.Kind.Option2
            });
            // Weight and Spread are read from HeadStop when Refresh runs. The Number control
            // below reads TailStop in the same way.
            AddTopConstraint(new StyledItem()
            {
                Scope = ChannelKind.Code2,
                Tag = ErrorKind.None,
                Category = ContentKind.Text,
                Phase2 = ChangeKind.Added,
                StartAnchor = FlagKind.Default,
                EndOffset = 1.0,
                Weight = HeadStop.Weight,
                Spread = HeadStop.Spread,
            });
            // The Text styled item above starts at the Default anchor with EndOffset 1.0. This
            // read-only item shares its Category and carries Tag None.
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.None,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Text
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code3,
                Policy = DalraVel.Kind.Option2
            });
            AddTopConstraint(new StyledItem()
            {
                Scope = ChannelKind.Code2,
                Tag = ErrorKind.None,
                Category = ContentKind.Number,
                Phase2 = ChangeKind.Added,
                StartAnchor = FlagKind.Default,
                EndOffset = 1.0,
                Weight = TailStop.Weight,
                Spread = TailStop.Spread,
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.None,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Number
            });
            // Closes the top run. Category and Level are both Parent, and the option is enabled.
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code67,
                Category = ContentKind.Parent,
                Level = ContentKind.Parent,
                IsEnabled = true,
            });
            // The right run has Code73, Code104 and Code59 options, then a Scope option, a Scope
            // range and a Scope read-only item, and ends with the Stack option.
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code73,
                Policy = DalraVel.Kind.Option2
            });
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code104,
                Policy = DalraVel.Kind.Option2
            });
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code59,
                Policy = DalraVel.Kind.Option2
            });
            // Shares Category Scope with the range and read-only item that follow, so all three
            // items name the same Scope category.
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code62,
                Category = ContentKind.Scope,
                Policy = DalraVel.Kind.Option2
            });
            // Scope range from 0 to 20 with Step 0 and Mode Code1.
            AddRightConstraint(new RangeItem()
            {
                Tag = ErrorKind.None,
                Category = ContentKind.Scope,
                Minimum = 0,
                Maximum = 20,
                Step = 0,
                Mode = FlagKind.Code1
            });
            // The only RuleSet read-only item tagged Full. The others use NotFound or None.
            AddRightConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.Full,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Scope
            });
            // Closes the right run, with Stack as both Category and Level.
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code67,
                Category = ContentKind.Stack,
                Level = ContentKind.Stack,
                IsEnabled = true,
            });
        }


        /// <summary>
        /// Selecting the current mode again turns it off. If Mode is X, ToggleMode(X) sets Default,
        /// while ToggleMode(Y) sets Y. Passing Default always leaves Mode at Default.
        /// </summary>
        public void ToggleMode(SourceKind2 mode)
        {
            if (Mode == mode)
            {
                Mode = SourceKind2.Default;
                return;
            }
            Mode = mode;
        }
    }

    /// <summary>
    /// Has no members of its own. It differs from the other records only by its contract name and
    /// the Code11 kind.
    /// </summary>
    [DataContract(Name = "SUE")]
    public class DefaultRecord : Presentation
    {
        public DefaultRecord() : base(FieldKind.Code11)
        {
        }
    }

    /// <summary>
    /// Holds a NumberNode source, an index, a multiplier, two flags and a limit. Its Refresh builds
    /// the same three-run layout shape as RuleSet, with its own options and ranges.
    /// </summary>
    [DataContract(Name = "ZXE")]
    public class ScaleRule : Presentation
    {
        /// <summary>
        /// May be null. ResolvedKind checks for that before reading Value.
        /// </summary>
        [DataMember(Name = "WXE")]
        public NumberNode Source;
        [DataMember(Name = "WYE")]
        public int Index;
        [DataMember(Name = "VXE")]
        public double Multiplier;
        [DataMember(Name = "SXE")]
        public bool IsEnabled;
        [DataMember(Name = "UVE")]
        public bool IsActive;
        [DataMember(Name = "OVE")]
        public double Limit;


        /// <summary>
        /// Returns null when Source is null; otherwise it returns Source.Value unchanged. Callers
        /// therefore see null both when there is no source and when the source holds no value.
        /// </summary>
        public ResultItem ResolvedKind
        {
            get
            {
                if (Source == null)
                {
                    return null;
                }
                return Source.Value;
            }
        }


        /// <summary>
        /// Unlike RuleSet, Limit starts at a flat 100 with no clamping against MinSize or MaxSize.
        /// As with RuleSet, these defaults are not applied to instances created by deserialization.
        /// </summary>
        public ScaleRule() : base(FieldKind.Code3)
        {
            Constraints = new RecordCollection();
            ShowsLabels = false;
            Multiplier = 1.0;
            IsEnabled = false;
            IsActive = false;
            Limit = 100;

        }

        /// <summary>
        /// Adds a left run, a top run and a right run, in that order, each in the order written.
        /// Inherited StartScale, HeadStop and TailStop, and SessionState.DefaultHeight, are read at
        /// call time, so the items show the values current when Refresh runs.
        /// </summary>
        public override void Refresh()
        {
            // The left run opens with four options tagged Corrupt: Code78, Code66, Code65 and
            // Code68. A Corrupt-tagged read-only item with Category Anchor follows them.
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Corrupt,
                Status = ResultCode.Code78,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Corrupt,
                Status = ResultCode.Code66,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Corrupt,
                Status = ResultCode.Code65,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Corrupt,
                Status = ResultCode.Code68,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.Corrupt,
                Status = ResultCode.Code102,
                Category = ContentKind.Anchor,
                Level = ContentKind.Root,
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code103,
                Policy = DalraVel.Kind.Option2
            });
            // Besides its Status, this option sets Level Vector.
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code81,
                Level = ContentKind.Vector,
                Policy = DalraVel.Kind.Option2
            });
            // The only option in either Refresh that uses Policy Option3. Every other item with a
            // Policy uses Option2.
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code30,
                Policy = DalraVel.Kind.Option3
            });
            // OwnerY range with Rank 1, running from 0 up to SessionState.DefaultHeight as read at
            // call time. It has no Step set and is paired with a read-only item at Level Root.
            AddLeftConstraint(new RangeItem()
            {
                Tag = ErrorKind.None,
                Category = ContentKind.OwnerY,
                Rank = 1,
                Minimum = 0.0,
                Maximum = SessionState.DefaultHeight,
                Mode = FlagKind.Code1,
            });
            AddLeftConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.None,
                Level = ContentKind.Root,
                Status = ResultCode.Code102,
                Category = ContentKind.OwnerY
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code51,
                Policy = DalraVel.Kind.Option2
            });
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code52,
                Policy = DalraVel.Kind.Option2
            });
            // Starts with Index equal to MaxIndex, both 3.
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code58,
                MaxIndex = 3,
                Index = 3,
                Policy = DalraVel.Kind.Option2
            });
            // Delta range from 0 to 100 with Step 0. It is followed by a LabelItemBase rather than
            // a ReadOnlyItem for the same Category.
            AddLeftConstraint(new RangeItem()
            {
                Tag = ErrorKind.None,
                Category = ContentKind.Delta,
                Minimum = 0,
                Maximum = 100,
                Step = 0,
                Mode = FlagKind.Code1
            });
            AddLeftConstraint(new LabelItemBase()
            {
                Tag = ErrorKind.None,
                Category = ContentKind.Delta,
                Policy = DalraVel.Kind.Option2,
            });
            // Closes the left run with Hash as Category and Level. It is tagged Denied, whereas
            // RuleSet's Hash option uses NotFound.
            AddLeftConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Denied,
                Status = ResultCode.Code67,
                Category = ContentKind.Hash,
                Level = ContentKind.Hash,
                IsEnabled = true,
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code46,
                Policy = DalraVel.Kind.Option2
            });
            // Overdue range with fixed bounds of 30 to 500 and no Step. RuleSet draws its bounds
            // from MinSize and MaxSize instead.
            AddTopConstraint(new RangeItem()
            {
                Tag = ErrorKind.None,
                Category = ContentKind.Overdue,
                Minimum = 30,
                Maximum = 500,
                Mode = FlagKind.Code1
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.None,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Overdue
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code14,
                Policy = DalraVel.Kind.Option2
            });
            // Token range from 0 to 1 with Rank 1 and Mode Code1.
            AddTopConstraint(new RangeItem()
            {
                Tag = ErrorKind.None,
                Category = ContentKind.Token,
                Rank = 1,
                Minimum = 0,
                Maximum = 1,
                Mode = FlagKind.Code1
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.None,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Token
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code20,
                Policy = DalraVel.Kind.Option2
            });
            // Set up the same way as RuleSet's Busy item: the only top-run styled item with an
            // EndAnchor, weighted by StartScale.
            AddTopConstraint(new StyledItem()
            {
                Scope = ChannelKind.Code2,
                Tag = ErrorKind.None,
                Category = ContentKind.Busy,
                Phase2 = ChangeKind.Added,
                StartAnchor = FlagKind.Code1,
                EndAnchor = FlagKind.Default,
                Weight = StartScale,
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.None,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Busy
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code1,
                Policy = DalraVel.Kind.Option2
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code2,
                Policy = DalraVel.Kind.Option2
            });
            // The Text and Number items read HeadStop and TailStop when Refresh runs, just as in
            // RuleSet.
            AddTopConstraint(new StyledItem()
            {
                Scope = ChannelKind.Code2,
                Tag = ErrorKind.None,
                Category = ContentKind.Text,
                Phase2 = ChangeKind.Added,
                StartAnchor = FlagKind.Default,
                EndOffset = 1.0,
                Weight = HeadStop.Weight,
                Spread = HeadStop.Spread,
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.None,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Text
            });
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code3,
                Policy = DalraVel.Kind.Option2
            });
            AddTopConstraint(new StyledItem()
            {
                Scope = ChannelKind.Code2,
                Tag = ErrorKind.None,
                Category = ContentKind.Number,
                Phase2 = ChangeKind.Added,
                StartAnchor = FlagKind.Default,
                EndOffset = 1.0,
                Weight = TailStop.Weight,
                Spread = TailStop.Spread,
            });
            AddTopConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.None,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Number
            });
            // Closes the top run with Parent as Category and Level, tagged NotFound rather than
            // Warning.
            AddTopConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code67,
                Category = ContentKind.Parent,
                Level = ContentKind.Parent,
                IsEnabled = true,
            });
            // The right run has four more options than RuleSet's (Code72, Code64, Code16 and
            // Code32). It then ends with the same Code104, Code59, Scope and Stack sequence.
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code73,
                Policy = DalraVel.Kind.Option2
            });
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code72,
                Policy = DalraVel.Kind.Option2
            });
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code64,
                Policy = DalraVel.Kind.Option2
            });
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code16,
                Policy = DalraVel.Kind.Option2
            });
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code32,
                Policy = DalraVel.Kind.Option2
            });
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.Warning,
                Status = ResultCode.Code104,
                Policy = DalraVel.Kind.Option2
            });

            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code59,
                Policy = DalraVel.Kind.Option2
            });
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code62,
                Category = ContentKind.Scope,
                Policy = DalraVel.Kind.Option2
            });
            // Scope range from 0 to 20 with Step 0, matching the one in RuleSet.
            AddRightConstraint(new RangeItem()
            {
                Tag = ErrorKind.None,
                Category = ContentKind.Scope,
                Minimum = 0,
                Maximum = 20,
                Step = 0,
                Mode = FlagKind.Code1
            });
            // Tagged Full, like RuleSet's Scope read-only item.
            AddRightConstraint(new ReadOnlyItem()
            {
                Tag = ErrorKind.Full,
                Level = ContentKind.Index,
                Status = ResultCode.Code102,
                Category = ContentKind.Scope
            });
            AddRightConstraint(new SimpleOption()
            {
                Tag = ErrorKind.NotFound,
                Status = ResultCode.Code67,
                Category = ContentKind.Stack,
                Level = ContentKind.Stack,
                IsEnabled = true,
            });
        }
    }

    /// <summary>
    /// Wraps a single FlagNode, stored under the contract member name IZE. The constructor gives
    /// the base the Code7 kind.
    /// </summary>
    [DataContract(Name = "UZE")]
    public class TargetRecord : Presentation
    {
        [DataMember(Name = "IZE")]
        public FlagNode Target;
        public TargetRecord() : base(FieldKind.Code7)
        {
        }
    }
}
