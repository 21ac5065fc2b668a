namespace DalraVel
{
	/// <summary>
	/// The fill of an effect: its colour.
	/// </summary>
	public class PointSpec
	{
		public Brush2 Color = new Brush2();

		// ScreenBase: a scene's colour, which its easing runs, a copy (nmc) keeps and the auto-advance steps (fnhn:
		// its red, green and blue parts move round by one).
		public Easing Easing;
		// ExportTest: what a schedule's start or end point is anchored to.
		public AnchorKind Anchor;

		public PointSpec nmc()
		{
			return new PointSpec { Color = new Brush2(Color.r, Color.g, Color.b), Easing = Easing, Anchor = Anchor };
		}

		public void fnhn()
		{
			Color = new Brush2(Color.b, Color.r, Color.g);
		}
	}
}
