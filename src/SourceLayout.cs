namespace DalraVel
{
	/// <summary>
	/// The layout of a source (SourceItem.rrh): its orientation, its size (hhpn), its offset (rnbn) with
	/// the offsets saved for each of the two modes (bnhn, hmhn), and its mode flag (bgbp).
	/// </summary>
	public class SourceLayout
	{
		public Orientation hpgn { get; set; }
		public Point hhpn { get; set; } = new Point();
		public Size rnbn { get; set; } = new Size();
		public Size bnhn { get; set; }
		public Size hmhn { get; set; }
		public bool bgbp { get; set; }
	}
}
