namespace DalraVel
{
	/// <summary>
	/// A child placed inside an element: Descriptor is its frame in fractions of the parent's size
	/// (0..1), Reference its bounds computed from it by SessionState.ComputeBounds.
	/// </summary>
	public class BaseNode
	{
		public LayoutFrame Reference;
		public LayoutFrame Descriptor;
		public ChannelKind Context;
	}
}
