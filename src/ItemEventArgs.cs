using System;

namespace DalraVel
{
	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(ListItem2 item)
		{
			Item = item;
		}

		public ListItem2 Item { get; private set; }
	}
}
