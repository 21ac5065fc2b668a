using System;

namespace DalraVel
{
	public class PositionEventArgs : EventArgs
	{
		public PositionEventArgs(int position)
		{
			Position = position;
		}

		public int Position { get; private set; }
	}
}
