using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The sources the app is connected to (ContentLoaders.Sources); the main source cannot be removed, and
	/// HasMore tells that more sources exist than the list holds.
	/// </summary>
	public class SourceList
	{
		public List<SourceItem> Items = new List<SourceItem>();
		public bool HasMore;

		public SourceItem Get(string id)
		{
			return Items.Find(item => item.Id == id);
		}

		public bool CanRemove(string id)
		{
			SourceItem item = Get(id);
			return item != null && !item.IsMain;
		}
	}
}
