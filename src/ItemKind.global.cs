// ItemKind (global namespace): the list screen's ranked entry; DalraVel.ItemKind is the enum of kinds.
public class ItemKind : DalraVel.ItemRef
{
	public int Rank { get; set; }
}
