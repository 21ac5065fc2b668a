using System;

namespace DalraVel
{
	/// <summary>
	/// The end of a slide: the side the carousel moved to (None when it went back).
	/// </summary>
	public class SlideEventArgs : EventArgs
	{
		public Direction Direction;

		public SlideEventArgs(Direction direction)
		{
			Direction = direction;
		}
	}
}
