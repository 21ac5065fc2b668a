namespace DalraVel
{
	/// <summary>
	/// The model of a resizable editor (EditorWrapper): the source it edits (qcrn), the pane it is
	/// docked to (cqhn) and whether it is docked (nfbp).
	/// </summary>
	public class EditorModel
	{
		public SourceItem qcrn { get; set; } = new SourceItem();
		public SourceItem cqhn { get; set; } = new SourceItem();
		public bool nfbp { get; set; }

		/// <summary>
		/// Brings the model up to date after its sources moved; each source keeps its own layout, so
		/// there is nothing to derive.
		/// </summary>
		public void rqg()
		{
		}

		/// <summary>
		/// Both sources take the orientation.
		/// </summary>
		public void rbcn(Orientation orientation)
		{
			qcrn.rrh.hpgn = orientation;
			cqhn.rrh.hpgn = orientation;
		}
	}
}
