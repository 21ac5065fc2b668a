namespace DalraVel
{
	// The roles of the live panels (the debug list, the controls, the sources). None of them adds a member.
	public interface IPanel
	{
	}

	public interface IItemsPanel
	{
	}

	public interface IRemotePanel
	{
	}
}
