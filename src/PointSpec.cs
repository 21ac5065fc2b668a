namespace DalraVel
{
	/// <summary>
	/// The fill of an effect: its colour.
	/// </summary>
	public class PointSpec
	{
		public Brush2 Color = new Brush2();

		// ExportTest: how a schedule's start or end point runs, and what it is anchored to.
		public Easing Easing;
		public AnchorKind Anchor;
	}
}
