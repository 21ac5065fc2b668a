namespace DalraVel
{
	/// <summary>
	/// The display state of a node. A widget shows only when Visible: Normal and revealed are that state,
	/// hidden and Collapsed are Hidden, agSelect is Selected.
	/// </summary>
	public enum NodeState
	{
		Hidden,
		Visible,
		Inactive,
		Dimmed,
		Selected,
		Once,
		Normal = Visible,
		revealed = Visible,
		hidden = Hidden,
		Collapsed = Hidden,
		agSelect = Selected,
	}
}
