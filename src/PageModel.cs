namespace DalraVel
{
	/// <summary>
	/// A timeline that holds others: its storage choice (Id; its Data is the page's folder under the store's
	/// root), whether it is expanded, and whether its children are loaded (ContentLoaders.Loader, on expanding).
	/// </summary>
	public class PageModel : TimelineModel
	{
		public ResponseEntry Id;
		public bool IsExpanded;
		public bool IsLoaded;

		// ExportTest: a page's header.
		public HeaderSpec Header;

		/// <summary>
		/// Takes each page's mark from its children, from the bottom up: a page with children is selected
		/// when all of them are; one without keeps its own.
		/// </summary>
		public void UpdateSelection()
		{
			bool all = true;
			foreach (TimelineModel child in Children)
			{
				if (child is PageModel)
					(child as PageModel).UpdateSelection();
				all &= child.IsSelected;
			}
			if (Children.Count > 0)
				IsSelected = all;
		}
	}
}
