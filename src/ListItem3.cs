using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// An entry of the main menu (ActionDispatcher): its command and kind, the entries under it, and what
	/// it acts on (a payload, a group, a screen host and its control).
	/// </summary>
	public class ListItem3
	{
		public CommandKind Command { get; set; }
		public ItemKind Kind { get; set; }
		public ListItem3 Parent { get; set; }
		public List<ListItem3> Children { get; set; } = new List<ListItem3>();
		public object Payload { get; set; }
		public GroupCounter Group { get; set; }
		public string HostKey { get; set; }
		public ListItem Widget { get; set; }
		public bool IsVisible { get; set; } = true;
		public int Order { get; set; }

		/// <summary>
		/// The first entry in this entry's tree (itself included) with the target's command, kind and
		/// host, depth first; null when there is none.
		/// </summary>
		public ListItem3 FindMatch(ListItem3 target)
		{
			if (Command == target.Command && Kind == target.Kind && HostKey == target.HostKey)
			{
				return this;
			}
			foreach (ListItem3 child in Children)
			{
				ListItem3 match = child.FindMatch(target);
				if (match != null)
				{
					return match;
				}
			}
			return null;
		}
	}
}
