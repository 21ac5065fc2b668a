namespace DalraVel
{
	/// <summary>
	/// An action row of a screen: its text, shown whatever the mode when it is always visible.
	/// </summary>
	public class ActionItem : ListItem
	{
		public string Text { get; set; }
		public bool AlwaysVisible { get; set; }
	}
}
