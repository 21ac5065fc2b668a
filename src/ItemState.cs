namespace DalraVel
{
	/// <summary>
	/// The rank or state of an item (001), and the drawn state of a screen control (002); a rank other than
	/// None shows its icon (ContentLoaders.RankIconPath).
	/// </summary>
	public enum ItemState
	{
		None,
		Normal,
		Active,
		Inactive,
		Pending,
		Pressed,
		First,
		Last,
		Key,
		Single,
		Multi,
		InnerScreen,
		FirstInnerScreen,
		beg,
		codriverMark,
		copilotMark,
		hide,
		remove,
	}
}
