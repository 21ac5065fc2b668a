using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The controls of a screen (HostContext.ldpp, IListModel.Controls).
	/// </summary>
	public class ControlList
	{
		public List<ListItem> Items { get; } = new List<ListItem>();
	}
}
