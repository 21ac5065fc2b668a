using System.Linq;

namespace DalraVel
{
	// ItemSource: the source at the head of a menu's tree (002); 001's menu names source kinds with it.
	public class ItemSource : global::ListItem
	{
		public bool pmfp { get; set; }
		public ListItem dhgp { get; set; } = new ListItem();
		public SelectionMode2 rng { get; set; }

		/// <summary>
		/// The entries under this source that are not yet on (open) and those that are (done).
		/// </summary>
		public ItemStats GetStats(bool refresh)
		{
			return new ItemStats
			{
				OpenCount = qqc.Count(item => item.lrdn != ToggleState.On),
				DoneCount = qqc.Count(item => item.lrdn == ToggleState.On)
			};
		}

		public ItemStats rmd(bool refresh)
		{
			return GetStats(refresh);
		}

		/// <summary>
		/// Checks every entry; the first toggle (apply) then has nothing left to do.
		/// </summary>
		public void fmc()
		{
			foreach (global::ListItem item in qqc)
			{
				item.lrdn = ToggleState.On;
			}
			rng = SelectionMode2.AtStart;
		}

		/// <summary>
		/// Unchecks every entry; the second toggle (revert) then has nothing left to do.
		/// </summary>
		public void rbln()
		{
			foreach (global::ListItem item in qqc)
			{
				item.lrdn = ToggleState.Off;
			}
			rng = SelectionMode2.AtEnd;
		}
	}
}
