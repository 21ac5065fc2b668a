using System;

namespace DalraVel
{
	public class ToggleEventArgs : EventArgs
	{
		public ToggleEventArgs(bool show)
		{
			Show = show;
		}

		public bool Show { get; private set; }
	}

	public class PositionEventArgs : EventArgs
	{
		public PositionEventArgs(int position)
		{
			Position = position;
		}

		public int Position { get; private set; }
	}

	public class SelectionEventArgs : EventArgs
	{
		public SelectionEventArgs(int position)
		{
			Position = position;
		}

		public int Position { get; private set; }
	}

	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(ListItem2 item)
		{
			Item = item;
		}

		public ListItem2 Item { get; private set; }
	}

	public class ItemEventArgs2 : EventArgs
	{
		public ItemEventArgs2(bool first, bool second)
		{
			First = first;
			Second = second;
		}

		public bool First { get; private set; }
		public bool Second { get; private set; }
	}

	/// <summary>
	/// An entry added to or removed from a list of the list screen.
	/// </summary>
	public class ItemUpdateArgs : EventArgs
	{
		public ListItem2 Item { get; set; }
		public bool IsAdded { get; set; }
	}

	public class KeyedItemUpdateArgs : ItemUpdateArgs
	{
	}

	/// <summary>
	/// The state of a cell, row or value event that a screen relays.
	/// </summary>
	public class EventInfo : EventArgs
	{
	}
}
