namespace DalraVel
{
	/// <summary>
	/// The fill of an effect: its colour.
	/// </summary>
	public class PointSpec
	{
		public Brush2 Color = new Brush2();
	}
}
