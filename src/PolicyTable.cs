using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// Places generated rows among a screen's controls (LayoutHost.nrpp) and takes them out again.
	/// </summary>
	public class PolicyTable
	{
		private readonly List<ListItem> items;

		public PolicyTable(List<ListItem> controls)
		{
			items = controls;
		}

		/// <summary>
		/// Puts a row just after another, or last when the other is not on the screen.
		/// </summary>
		public void lrrp(ListItem item, ListItem after)
		{
			int index = items.IndexOf(after);
			items.Insert(index < 0 ? items.Count : index + 1, item);
		}

		public void cbhn(ListItem item)
		{
			items.Remove(item);
		}
	}
}
