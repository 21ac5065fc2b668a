namespace DalraVel
{
	/// <summary>
	/// An image source: its picture, caption, drawing quality and flip.
	/// </summary>
	public class DataSource : IDirtyState
	{
		// Its picture is the item state's image (a source that gives none shows the default icon).
		public string ImagePath { get { return ImageName; } set { ImageName = value; } }
		public string Caption;
		public FlipMode Flip;
	}
}
