namespace DalraVel
{
	/// <summary>
	/// The settings of a text chip (SingleSlider), on top of an item's state: whether
	/// it is an input field (bflp), its text (lbmm), alignment (nccp), whether it has a marker (cgbp) that is
	/// suppressed (mgcp), and lnmn and dhfp as its callers set them.
	/// </summary>
	public class SliderSetting : IDirtyState
	{
		public bool bflp;
		public int lnmn;
		public TextAlignment nccp;
		public string lbmm;
		public bool cgbp;
		public bool mgcp;
		public bool dhfp;
	}
}
