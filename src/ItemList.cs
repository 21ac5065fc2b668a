using System;
using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// One list of the list screen; NotifyChanged tells its listeners that its entries changed.
	/// </summary>
	public class ItemList
	{
		public List<ListItem2> Items { get; } = new List<ListItem2>();

		public event EventHandler<EventArgs> Changed;

		public void NotifyChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}
	}
}
