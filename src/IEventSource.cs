namespace DalraVel
{
	/// <summary>
	/// Takes the batches of changes that a screen publishes.
	/// </summary>
	public interface IEventSource
	{
		void Commit(ChangeBatch<ListItem> batch);
	}
}
