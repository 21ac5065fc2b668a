using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The model of a group.
	/// </summary>
	public class GroupModel
	{
		// ExportTest: the group's items: its headers and sources.
		public List<IDirtyState> Items = new List<IDirtyState>();
	}
}
