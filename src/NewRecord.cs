namespace DalraVel
{
	/// <summary>
	/// A record made for an action on a document entry, not taken from the document's list.
	/// </summary>
	public class NewRecord : ListItem
	{
	}
}
