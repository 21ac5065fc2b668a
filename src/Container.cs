namespace DalraVel
{
	/// <summary>
	/// What a node's parent is seen as: a visible, attached, identified thing with an extent.
	/// </summary>
	public interface Container
	{
		bool IsVisible { get; set; }
		Size Extent { get; set; }
		string Id { get; set; }
		bool IsAttached { get; set; }
	}
}
