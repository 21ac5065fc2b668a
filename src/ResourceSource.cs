namespace DalraVel
{
	/// <summary>
	/// The model of a corner tile: its bounds (rrh), the corner it snaps to (rphn), whether it has its own
	/// background (gdbp) and is hidden (dhfp), its picture (mdfm), label (bbnm), region (frgm) and style (dgrp).
	/// </summary>
	public class ResourceSource
	{
		public Bounds rrh = new Bounds();
		public HandlePosition rphn;
		public bool gdbp;
		public bool dhfp;
		public string mdfm;
		public string bbnm;
		public ElementStyle frgm;
		public DisplayStyle dgrp;

		// ExportTest: a tile's caption is its label.
		public string Caption { get { return bbnm; } set { bbnm = value; } }
	}
}
