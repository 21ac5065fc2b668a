namespace DalraVel
{
	/// <summary>
	/// An entry of a list of the tabbed list screen: its text, whether it is checked, and the group it
	/// belongs to.
	/// </summary>
	public class ListItem2
	{
		public bool IsChecked { get; set; }
		public string Text { get; set; }
		public string GroupKey { get; set; }
	}
}
