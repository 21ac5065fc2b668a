namespace DalraVel
{
	/// <summary>
	/// The controller of a scene screen (ScreenBase's Controller; 003's Controller, a model element, keeps that name):
	/// the view it shows (mpfm, a frame of scroll panels), the bounds it takes (rpmp), and what it does on the screen's
	/// layout (rlfn), visibility (lrr), changes (hchn), actions (lmb, nlb, rmb) and layers (fbb, lqqp, fcqp). A scene's
	/// controls may give one (RenderWrapper.nrpp); no scene of the first commit does.
	/// </summary>
	public abstract class ScreenController
	{
		public abstract object mpfm { get; }
		public abstract Bounds rpmp { get; }
		public abstract void rlfn();
		public abstract void lrr(bool visible);
		public abstract void hchn(ChangeQueue<IDirtyState> changes);
		public abstract void lmb(bool force);
		public abstract void nlb(bool force);
		public abstract void rmb();
		public abstract void fbb();
		public abstract void lqqp();
		public abstract void fcqp();
	}
}
