namespace DalraVel
{
	/// <summary>
	/// The model of an item.
	/// </summary>
	public class ItemModel
	{
		// ExportTest: the region of a geometry's model and the size of the viewport it is seen through.
		public Bounds Region = new Bounds();
		public Size ViewportSize = new Size();
	}
}
