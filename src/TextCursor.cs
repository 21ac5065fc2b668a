using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// A window on the text of a source: phrp reads the text, CursorMover.pdhn places the window. rdpm is the text
	/// in it, ffhp and hfhp its first and last character, bmpm and qblp whether it touches the start and the end.
	/// </summary>
	public class TextCursor
	{
		public string Text = "";
		public string rdpm = "";
		public long ffhp;
		public long hfhp = -1;
		public bool bmpm;
		public bool qblp;

		public async Task phrp(TextSource source)
		{
			Text = await TextReflow.ReadAllText(source);
		}
	}
}
