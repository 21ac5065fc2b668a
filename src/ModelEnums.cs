namespace DalraVel
{
	// The model's small enums (part 003), with the members that the code names; the first member
	// is the value of an unset field.

	public enum ContentKind
	{
		Unknown, Account, Anchor, Branch, Bucket, Busy, Child, Closed, Cursor, Delta, Edge, Fragment, Frame, Hash, Icon, Index,
		Leaf, Locked, Node, Number, Origin, Overdue, Overflow, OwnerW, OwnerY, Parent, Prefix, Queue, Root, Route, Scope,
		Segment, Slot, Snapshot, Stack, Text, Token, Value, Vector, Wide, Yield
	}

	public enum ErrorKind
	{
		None, Corrupt, NotFound, Denied, Timeout, Full, Warning
	}

	public enum RegionKind
	{
		Header, Body
	}

	/// <summary>
	/// Also the anchor of a layout cell: Idle cells stay at the top left, Running cells follow the
	/// right edge, Success cells the bottom edge and Failure cells both.
	/// </summary>
	public enum SyncKind
	{
		Idle, Running, Paused, Stopped, Success, Failure
	}

	public enum ColorKind
	{
		Default, Alpha, Blue
	}

	/// <summary>
	/// Text marks a folder; the other kinds are files.
	/// </summary>
	public enum FileKind
	{
		Default, Text, Document, Archive, Binary, Video
	}

	public enum LifeKind
	{
		Created, Flushed, Sixth, Seventh, Cached, Evicted, Expired, Saved, Loaded, Removed, Reset
	}

	public enum EntryKind
	{
		Default
	}

	public enum AccessKind
	{
		Read, Write, Append, Delete, Create, Execute
	}

	public enum StepKind
	{
		First, Second, Third, Fourth, Fifth, Sixth
	}

	public enum ScaleKind
	{
		Default, Small, Large
	}

	public enum ResultKind
	{
		Ok
	}

	public enum DirectionKind
	{
		None, Left, Right
	}

	public enum ChangeKind
	{
		None, Added, Removed, Separator,
		// 001 widgets: the effect a live control changes.
		FirstEffect, SecondEffect
	}

	public enum ToggleState
	{
		Inactive, Active, Enabled, Disabled,
		// 002: a tree item's check state.
		Off = Inactive, On = Active, Partial
	}

	public enum ToggleKind
	{
		Off, On
	}

	public enum ReadMode
	{
		Read, Write
	}

	public enum SortOrder
	{
		Descending, Random
	}

	// No member of these is named by the code yet.
	public enum UnitKind
	{
	}

	public enum TransferKind
	{
	}

	public enum LayerKind
	{
	}
}
