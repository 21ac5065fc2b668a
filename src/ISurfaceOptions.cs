namespace DalraVel
{
	/// <summary>
	/// What a tile shows of an item: its label, whether it is disabled or selected, and its badge.
	/// </summary>
	public interface ISurfaceOptions
	{
		string Label { get; }
		bool IsDisabled { get; }
		bool IsSelected { get; }
		HandleStyle Badge { get; }
	}
}
