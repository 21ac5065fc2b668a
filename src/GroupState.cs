using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The main menu's group tabs: one group and the add button to start with.
	/// </summary>
	public class GroupState
	{
		private string armed;

		public List<GroupCounter> Groups { get; } = new List<GroupCounter>
		{
			new GroupCounter { Index = 1, IsActive = true },
			new GroupCounter { Index = 2, IsAddButton = true }
		};

		public GroupCounter Current
		{
			get { return Groups.Find(g => g.IsActive); }
		}

		/// <summary>
		/// A group is removed on the second tap in a row on it: the first tap only asks.
		/// </summary>
		public bool ConfirmRemove(string key)
		{
			bool confirmed = armed == key;
			armed = confirmed ? null : key;
			return confirmed;
		}
	}
}
