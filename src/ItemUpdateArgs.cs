using System;

namespace DalraVel
{
	/// <summary>
	/// An entry added to or removed from a list of the list screen.
	/// </summary>
	public class ItemUpdateArgs : EventArgs
	{
		public ListItem2 Item { get; set; }
		public bool IsAdded { get; set; }
	}
}
