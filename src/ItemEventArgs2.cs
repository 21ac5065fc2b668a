using System;

namespace DalraVel
{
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
}
