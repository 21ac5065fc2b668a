using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The session a module plays: its items in order, whether it runs, its progress (percent), the
	/// presenter that shows its view, and its viewport (as a debug item).
	/// </summary>
	public class ModuleSession : DebugItem
	{
		public class ViewPresenter
		{
			public object View;

			public void Apply(object view)
			{
				View = view;
			}
		}

		public List<ContentSource> Items = new List<ContentSource>();
		public int Current;
		public bool IsRunning;
		public double Progress;
		public ViewPresenter Presenter = new ViewPresenter();

		/// <summary>
		/// The next item, or null after the last.
		/// </summary>
		public ContentSource GetNextItem()
		{
			Current++;
			return Current < Items.Count ? Items[Current] : null;
		}
	}
}
