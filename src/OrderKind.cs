namespace DalraVel
{
	// OrderKind: the ordering of a result pane (002); 001's menu items name their range kinds here too.
	public enum OrderKind
	{
		Answered, BestPath
	}
}
