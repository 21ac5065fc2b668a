namespace DalraVel
{
	/// <summary>
	/// One page of a reflowed text: its first (plpm) and last (nblp) character, whether it is the last (qlbp) or
	/// first (cnbp) page, its text (lbmm) and height (cmcp).
	/// </summary>
	public class LineSegment
	{
		public long plpm;
		public long nblp;
		public bool qlbp;
		public bool cnbp;
		public string lbmm;
		public double cmcp;
	}
}
