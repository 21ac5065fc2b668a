namespace DalraVel
{
	/// <summary>
	/// An image source: its picture, caption, drawing quality and flip.
	/// </summary>
	public class DataSource : IDirtyState
	{
		public string ImagePath;
		public string Caption;
		public FlipMode Flip;
	}
}
