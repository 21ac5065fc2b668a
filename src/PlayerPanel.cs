namespace DalraVel
{
	/// <summary>
	/// A corner tile of a resource slot: the view it shows (Element) and the frame it is attached to (Parent).
	/// </summary>
	public abstract class PlayerPanel
	{
		public abstract object Element { get; set; }
		public abstract object Parent { get; set; }
	}
}
