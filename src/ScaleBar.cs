namespace DalraVel
{
	/// <summary>
	/// The scale of an axis pane: the layer (Depth) its frame is drawn on.
	/// </summary>
	public class ScaleBar
	{
		public int Depth;

		public ScaleBar(Geometry geometry)
		{
			Depth = geometry.Depth;
		}
	}
}
