using System;

namespace DalraVel
{
	/// <summary>
	/// How far a slide has gone, from -1 to 1.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		public double Progress;

		public ProgressEventArgs(double progress)
		{
			Progress = progress;
		}
	}
}
