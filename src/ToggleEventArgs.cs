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
}
