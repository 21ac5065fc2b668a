/*
 * ProfileSettings is a Presentation built with FieldKind.Code6 that carries four data-contract
 * fields. Its constructor sets their defaults and resets the inherited Constraints, ShowsLabels
 * and IsInitialized members. Refresh then passes a fixed, ordered list of option, range,
 * read-only, label and styled items to the base class's AddLeftConstraint and AddBottomConstraint.
 * TallyCounter is separate and shares no state with it: it keeps a signed count per string key and
 * renders the non-zero counts as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace DalraVel
{
    [DataContract(Name = "EIS")]
    public class ProfileSettings : Presentation
    {
        /// <summary>
        /// These members are written under short contract names (EIS for the type, AIS, ZES, UVE
        /// and OVE for the fields). Renaming a C# field leaves stored data readable, but changing a
        /// Name string does not.
        /// </summary>
        [DataMember(Name = "AIS")]
        public double ScaleFactor2;
        [DataMember(Name = "ZES")]
        public bool IsActive;
        [DataMember(Name = "UVE")]
        public bool SkipValidation;
        [DataMember(Name = "OVE")]
        public double Limit;

        /// <summary>
        /// DataContractSerializer does not run this constructor when it reads an object back. A
        /// member missing from the data keeps its type default (0.0 or false) rather than the 1.0
        /// and 100 set here.
        /// </summary>
        public ProfileSettings()
            : base(FieldKind.Code6)
        {
            // Each new instance starts with its own fresh RecordCollection, before Refresh adds
            // any items.
            this.Constraints = new RecordCollection();
            this.ShowsLabels = false;
            this.IsInitialized = false;
            this.ScaleFactor2 = 1.0;
            this.IsActive = false;
            this.SkipValidation = false;
            this.Limit = 100;
        }

        /// <summary>
        /// The items are built and passed in a fixed sequence: fourteen left items first, then the
        /// bottom items. Any property not set in an initializer keeps that type's own default.
        /// </summary>
        public override void Refresh()
        {
            // The first nine left items are mostly SimpleOption entries with Policy Option2. The
            // ninth uses Option3, and one read-only item for Route is placed among them.
            AddLeftConstraint(new SimpleOption() { Tag = ErrorKind.Corrupt, Status = ResultCode.Code51, Policy = DalraVel.Kind.Option2 });
            AddLeftConstraint(new SimpleOption() { Tag = ErrorKind.Corrupt, Status = ResultCode.Code66, Policy = DalraVel.Kind.Option2 });
            AddLeftConstraint(new SimpleOption() { Tag = ErrorKind.Corrupt, Status = ResultCode.Code52, Policy = DalraVel.Kind.Option2 });
            AddLeftConstraint(new SimpleOption() { Tag = ErrorKind.Corrupt, Status = ResultCode.Code54, Policy = DalraVel.Kind.Option2 });
            AddLeftConstraint(new SimpleOption() { Tag = ErrorKind.None, Status = ResultCode.Code55, Policy = DalraVel.Kind.Option2 });
            AddLeftConstraint(new ReadOnlyItem() { Tag = ErrorKind.Corrupt, Status = ResultCode.Code102, Category = ContentKind.Route, Level = ContentKind.Root });
            AddLeftConstraint(new SimpleOption() { Tag = ErrorKind.Warning, Status = ResultCode.Code64, Policy = DalraVel.Kind.Option2 });
            AddLeftConstraint(new SimpleOption() { Tag = ErrorKind.NotFound, Status = ResultCode.Code32, Policy = DalraVel.Kind.Option2 });
            AddLeftConstraint(new SimpleOption() { Tag = ErrorKind.Corrupt, Status = ResultCode.Code30, Policy = DalraVel.Kind.Option3 });
            // Here and below, a RangeItem is followed by a ReadOnlyItem with the same Category.
            // For OwnerY the upper bound is read from SessionState.DefaultHeight at the moment
            // Refresh runs.
            AddLeftConstraint(new RangeItem() { Tag = ErrorKind.None, Category = ContentKind.OwnerY, Rank = 1, Minimum = 0.0, Maximum = SessionState.DefaultHeight, Mode = FlagKind.Code1 });
            AddLeftConstraint(new ReadOnlyItem() { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.OwnerY });
            AddLeftConstraint(new SimpleOption() { Tag = ErrorKind.None, Status = ResultCode.Code53, Policy = DalraVel.Kind.Option2 });
            // This is the only label item: its Text is empty, MaxLength is 4 and Wrap is true.
            AddLeftConstraint(new LabelItemBase() { Tag = ErrorKind.None, Category = ContentKind.Prefix, Mode = FlagKind.Default, Wrap = true, Text = "", MaxLength = 4 });
            // Unlike the option entries above, this one sets Category and Level to the same value
            // (Hash) and IsEnabled instead of Policy. The last bottom item does the same with
            // Icon.
            AddLeftConstraint(new SimpleOption() { Tag = ErrorKind.Denied, Status = ResultCode.Code67, Category = ContentKind.Hash, Level = ContentKind.Hash, IsEnabled = true });

            // The bottom group pairs items by category: Overdue has the range 30 to 500, Yield 0.0
            // to 1.0 and Scope 0.0 to 20.0.
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.NotFound, Status = ResultCode.Code46, Policy = DalraVel.Kind.Option2 });
            AddBottomConstraint(new RangeItem() { Tag = ErrorKind.None, Category = ContentKind.Overdue, Minimum = 30, Maximum = 500, Mode = FlagKind.Code1 });
            AddBottomConstraint(new ReadOnlyItem() { Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Overdue });
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.NotFound, Status = ResultCode.Code15, Policy = DalraVel.Kind.Option2 });
            AddBottomConstraint(new RangeItem() { Tag = ErrorKind.None, Category = ContentKind.Yield, Rank = 1, Minimum = 0.0, Maximum = 1.0, Mode = FlagKind.Code1 });
            AddBottomConstraint(new ReadOnlyItem() { Tag = ErrorKind.None, Level = ContentKind.Index, Status = ResultCode.Code102, Category = ContentKind.Yield });
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.Warning, Status = ResultCode.Code20, Policy = DalraVel.Kind.Option2 });
            // Each StyledItem (Busy, Text, Number) is followed by a ReadOnlyItem for the same
            // category. Its Weight and Spread come from StartScale, HeadStop and TailStop as they
            // are when Refresh runs.
            AddBottomConstraint(new StyledItem() { Scope = ChannelKind.Code1, Tag = ErrorKind.None, Category = ContentKind.Busy, Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Code1, EndAnchor = FlagKind.Default, Weight = StartScale });
            AddBottomConstraint(new ReadOnlyItem() { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Busy });

            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.Warning, Status = ResultCode.Code1, Policy = DalraVel.Kind.Option2 });
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.Warning, Status = ResultCode.Code2, Policy = DalraVel.Kind.Option2 });
            AddBottomConstraint(new StyledItem() { Scope = ChannelKind.Code1, Tag = ErrorKind.None, Category = ContentKind.Text, Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Default, EndOffset = 1, Weight = HeadStop.Weight, Spread = HeadStop.Spread });
            AddBottomConstraint(new ReadOnlyItem() { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Text });
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.Warning, Status = ResultCode.Code3, Policy = DalraVel.Kind.Option2 });
            AddBottomConstraint(new StyledItem() { Scope = ChannelKind.Code1, Tag = ErrorKind.None, Category = ContentKind.Number, Phase2 = ChangeKind.Added, StartAnchor = FlagKind.Default, EndOffset = 1, Weight = TailStop.Weight, Spread = TailStop.Spread });
            AddBottomConstraint(new ReadOnlyItem() { Tag = ErrorKind.None, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Number });

            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.Warning, Status = ResultCode.Code48, Policy = DalraVel.Kind.Option2 });
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.Warning, Status = ResultCode.Code49, Policy = DalraVel.Kind.Option2 });
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.Warning, Status = ResultCode.Code50, Policy = DalraVel.Kind.Option2 });
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.Warning, Status = ResultCode.Code104, Policy = DalraVel.Kind.Option2 });
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.NotFound, Status = ResultCode.Code59, Policy = DalraVel.Kind.Option2 });
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.NotFound, Status = ResultCode.Code62, Category = ContentKind.Scope, Policy = DalraVel.Kind.Option2 });
            // This is the only range item that sets Step, and it sets it to 0.0. The read-only
            // item after it is the only one tagged ErrorKind.Full.
            AddBottomConstraint(new RangeItem() { Tag = ErrorKind.None, Category = ContentKind.Scope, Minimum = 0.0, Maximum = 20.0, Step = 0.0, Mode = FlagKind.Code1 });
            AddBottomConstraint(new ReadOnlyItem() { Tag = ErrorKind.Full, Level = ContentKind.Root, Status = ResultCode.Code102, Category = ContentKind.Scope });
            AddBottomConstraint(new SimpleOption() { Tag = ErrorKind.NotFound, Status = ResultCode.Code67, Category = ContentKind.Icon, Level = ContentKind.Icon, IsEnabled = true });
        }
    }

    /// <summary>
    /// Counts are signed, so a key can go negative if it is decremented more often than
    /// incremented.
    /// </summary>
    public class TallyCounter
    {
        private Dictionary<string, int> counts;

        public TallyCounter()
        {
            this.counts = new Dictionary<string, int>();
        }

        /// <summary>
        /// A key seen for the first time is stored at 1; otherwise its count goes up by one. A null
        /// key throws, as Dictionary does.
        /// </summary>
        public void Increment(string key)
        {
            if (!counts.ContainsKey(key))
            {
                counts.Add(key, 1);
                return;
            }
            counts[key]++;
        }

        /// <summary>
        /// A key seen for the first time is stored at -1. For example, Increment("a") followed by
        /// Decrement("a") leaves "a" at 0.
        /// </summary>
        public void Decrement(string key)
        {
            if (!counts.ContainsKey(key))
            {
                counts.Add(key, -1);
                return;
            }
            counts[key]--;
        }

        /// <summary>
        /// Keys whose count is zero stay in the dictionary but are left out of the report. Counts
        /// of a:2, b:0 and c:-1 give "a:2;c:-1;", and an empty or all-zero counter gives "".
        /// </summary>
        public string ToReport()
        {
            StringBuilder builder = new StringBuilder();
            // Entries appear in the dictionary's enumeration order, not sorted by key.
            foreach (KeyValuePair<string, int> kvp in counts)
                if (kvp.Value != 0)
                    builder.AppendFormat("{0}:{1};", kvp.Key, kvp.Value);
            return builder.ToString();
        }
    }
}
