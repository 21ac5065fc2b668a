namespace DalraVel
{
	/// <summary>
	/// A tab of the main menu's groups, numbered from 1; the last tab is the add button.
	/// </summary>
	public class GroupCounter
	{
		private string key;

		/// <summary>
		/// The group's key: its number unless one is given.
		/// </summary>
		public string Key
		{
			get { return key ?? Index.ToString(); }
			set { key = value; }
		}

		public int Index { get; set; }
		public int Count { get; set; }
		public bool IsActive { get; set; }
		public bool IsAddButton { get; set; }
	}
}
