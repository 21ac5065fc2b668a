using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// A labelled control of a screen (button, toggle, tab, label).
	/// </summary>
	public class LabelItem : ListItem
	{
		public bool IsChecked { get; set; }
		public string Text { get; set; }
		public bool IsDisabled { get; set; }
		public ItemState State { get; set; }
		public ItemState frdm { get; set; }
		public bool IsSelected { get; set; }
		public bool IsEditable { get; set; }
		public string Badge { get; set; }
		public int SelectedIndex { get; set; }
		public int SelectedMode { get; set; }
		public List<string> Entries { get; set; }
		public int dfl { get; set; }
	}
}
