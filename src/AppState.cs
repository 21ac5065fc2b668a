using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The app's entries by id.
	/// </summary>
	public static class AppState
	{
		public static Dictionary<string, IDebugEntry> Items = new Dictionary<string, IDebugEntry>();

		public static IDebugEntry GetItem(string id)
		{
			IDebugEntry entry;
			return id != null && Items.TryGetValue(id, out entry) ? entry : null;
		}
	}
}
