using System;

namespace DalraVel
{
	/// <summary>
	/// A document entry that runs an action.
	/// </summary>
	public class ActionRecord : ListItem
	{
		public Action Action { get; set; }

		public void lmgm()
		{
			if (Action != null)
			{
				Action();
			}
		}
	}
}
