using System.Collections.Generic;

// ListItem (global namespace): an entry of a menu's tree (MenuRoot.mhgp); DalraVel.ListItem is a screen control.
public class ListItem : DalraVel.SourceItem
{
	public string cqcp { get; set; }
	public string qcmn { get; set; }
	public DalraVel.ToggleState lrdn { get; set; }
	public DalraVel.ListItem grdn { get; set; } = new DalraVel.ListItem();
	public List<ListItem> qqc { get; set; } = new List<ListItem>();
}
