namespace DalraVel
{
	/// <summary>
	/// What a menu on a ControlMap selects into: the selected tree entry and the last tool-state batch.
	/// </summary>
	public class MenuTarget
	{
		public global::ListItem Selected { get; private set; }
		public ChangeBatch<ListItem> Changes { get; private set; }

		public void ccqp(global::ListItem item)
		{
			Selected = item;
		}

		public void hfb(ChangeBatch<ListItem> changes)
		{
			Changes = changes;
		}
	}
}
