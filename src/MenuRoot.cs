using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The model of a menu (HostContext.hlgp): its labelled items, its sources, its tree with the
	/// selected entry, and its view mode (mlbp). With drdn the menu is driven from outside.
	/// </summary>
	public class MenuRoot : HostContext
	{
		public bool drdn { get; set; }
		public bool mlbp { get; set; }
		public List<global::ListItem> mhgp { get; } = new List<global::ListItem>();
		public global::ListItem lggp { get; set; }

		/// <summary>
		/// Resets the model: no entry selected, every entry of the tree off.
		/// </summary>
		public void dqhm()
		{
			lggp = null;
			Reset(mhgp);
		}

		private static void Reset(List<global::ListItem> items)
		{
			foreach (global::ListItem item in items)
			{
				item.lrdn = ToggleState.Off;
				Reset(item.qqc);
			}
		}
	}
}
