using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// A choice control of a screen: its options and the chosen one, or a picker's values.
	/// </summary>
	public class ComboItem : ListItem
	{
		public List<string> Options { get; set; }
		public string SelectedOption { get; set; }
		public string Value { get; set; }
		public string Hint { get; set; }
		public int ddlp { get; set; }
		public int hbln { get; set; }
		public int cgg { get; set; }
		public int nrhm { get; set; }
		public WSU hpgn { get; set; }
		public IEU bcc { get; set; }
		public Visibility crhm { get; set; }
		public Visibility rgg { get; set; }
	}
}
