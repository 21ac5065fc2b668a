namespace DalraVel
{
	/// <summary>
	/// The pages of a reflowed text kept between turns: the source's length (hhgm), the page's width (gcdm) and
	/// height (cmcp), and the current (cnmp), previous (dlhn) and next (dlln) pages.
	/// </summary>
	public class ReflowState
	{
		public long hhgm;
		public int gcdm;
		public int cmcp;
		public LineSegment cnmp;
		public LineSegment dlhn;
		public LineSegment dlln;
	}
}
