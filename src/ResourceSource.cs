namespace DalraVel
{
	/// <summary>
	/// The model of a corner tile: its bounds (rrh), the corner it snaps to (rphn), whether it has its own
	/// background (gdbp) and is hidden (dhfp), its picture (mdfm), label (Caption), region (frgm) and style (dgrp).
	/// </summary>
	public class ResourceSource
	{
		public Bounds rrh = new Bounds();
		public HandlePosition rphn;
		public bool gdbp;
		public bool dhfp;
		public string mdfm;
		public string Caption;
		public ElementStyle frgm;
		public DisplayStyle dgrp;
	}
}
