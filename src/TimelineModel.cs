using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// A timeline of a schedule, one row of its outline: its key, the keys of its pages from the root down
	/// (Path; empty at the top), its level, page, children, media kind and selection. Its neighbours in the
	/// outline come in display order: the children of an expanded page follow it (every page's with all).
	/// </summary>
	public class TimelineModel
	{
		public string Key;
		public List<string> Path = new List<string>();
		public int Level;
		public bool IsSelected;
		public MediaKind Kind;
		public PageModel Parent;
		public List<TimelineModel> Children = new List<TimelineModel>();

		public TimelineModel GetNext(bool all)
		{
			if (Children.Count > 0 && (all || (this as PageModel)?.IsExpanded == true))
				return Children[0];
			for (TimelineModel node = this; node.Parent != null; node = node.Parent)
			{
				int index = node.Parent.Children.IndexOf(node);
				if (index < node.Parent.Children.Count - 1)
					return node.Parent.Children[index + 1];
			}
			return null;
		}

		public TimelineModel GetPrevious(bool all)
		{
			if (Parent == null)
				return null;
			int index = Parent.Children.IndexOf(this);
			if (index == 0)
				return Parent;
			TimelineModel node = Parent.Children[index - 1];
			while (node.Children.Count > 0 && (all || (node as PageModel)?.IsExpanded == true))
				node = node.Children[node.Children.Count - 1];
			return node;
		}

		/// <summary>
		/// Clears this timeline's own mark; a page takes its mark from its children again in UpdateSelection.
		/// </summary>
		public void ClearSelection()
		{
			IsSelected = false;
		}
	}
}
