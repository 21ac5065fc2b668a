using System;

namespace DalraVel
{
	public class SelectionEventArgs : EventArgs
	{
		public SelectionEventArgs(int position)
		{
			Position = position;
		}

		public int Position { get; private set; }
	}
}
