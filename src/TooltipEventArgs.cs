using System;

namespace DalraVel
{
	/// <summary>
	/// A text that changed, such as a new name.
	/// </summary>
	public class TooltipEventArgs : EventArgs
	{
		public string Text;

		public TooltipEventArgs(string text)
		{
			Text = text;
		}
	}
}
