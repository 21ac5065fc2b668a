using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// A text chip's settings that step through texts: Render gives the current one (the chip's own text when
	/// there are none), Advance moves to the next, and after the last to the first.
	/// </summary>
	public class LabelRenderer : LabelSpec
	{
		public List<string> Texts = new List<string>();
		private int index;

		public string Render()
		{
			return Texts.Count == 0 ? Text : Texts[index];
		}

		public void Advance()
		{
			if (Texts.Count > 0)
			{
				index = (index + 1) % Texts.Count;
			}
		}
	}
}
