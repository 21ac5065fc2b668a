namespace DalraVel
{
	/// <summary>
	/// The layout style of a label.
	/// </summary>
	public enum LabelStyle
	{
		None,
		Normal,
		Left,
		Center,
		Disabled,
		WrapContent,
		agMultiline,
	}
}
