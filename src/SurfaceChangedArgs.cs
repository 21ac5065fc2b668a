using System;

namespace DalraVel
{
	public class SurfaceChangedArgs : EventArgs
	{
		public SurfaceChangedArgs(ScreenRect rect, SurfaceMode mode)
		{
			Rect = rect;
			Mode = mode;
		}

		public ScreenRect Rect { get; private set; }
		public SurfaceMode Mode { get; private set; }
	}
}
