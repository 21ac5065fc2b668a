namespace DalraVel
{
	/// <summary>
	/// What an element shows on the screen: its view, the frame it is placed in, and its kind.
	/// </summary>
	public interface IDataItem
	{
		HybridViewBase View { get; }
		ContainerFrame Container { get; set; }
		ItemKind2 Kind { get; }
	}
}
