namespace DalraVel
{
	/// <summary>
	/// A crew member's record on the results screen: its mode, the flags of its rows, the values of its
	/// pickers and the states of its name rows.
	/// </summary>
	public class CrewRecord
	{
		public ModeEntry llfp;
		public bool plfp, qplm, prlm, hph, dgfp, qmnm, dcpn;
		public int fgfp, pglm, hnlm, dnh, cnh;
		public ItemState gpnm, cmlm;
		public mppm bhnm;
	}
}
