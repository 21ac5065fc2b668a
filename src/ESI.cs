namespace DalraVel
{
	/// <summary>
	/// The state of the results screen (ReportBuilder): its mode (frgm season or trial), the flags and
	/// values of its rows, its rank entries (gmmp) and competitor lines (lmmp).
	/// </summary>
	public class ESI : HostContext
	{
		public string cqcp;
		public int clrp, bqlm, pglm, pplm;
		public bool chfp, mcbn, pfbn, pcbn, ffbn, drbn, cdbn, cpbp, plfp, qplm, lqfm, qgfp, dgfp, mph, bmhp, frfn;
		public double cffm, rffm, grhn, fffp, mqfm, fgfp, nlhp, nbfn, dmmp, mflp;
		public PhaseState hhnn;
		public ModeEntry llfp;
		public Size cffn, crdp;
		public ReportTotal nmmp = new ReportTotal();
		public RankList gmmp = new RankList();
		public CompetitorList lmmp = new CompetitorList();

		/// <summary>
		/// The header shows while the results do.
		/// </summary>
		public void ncfn()
		{
			hrrn = rpbp ? Visibility.Visible : Visibility.Hidden;
		}
	}
}
