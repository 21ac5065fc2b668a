namespace DalraVel
{
	/// <summary>
	/// The view of the options panel (SettingsController).
	/// </summary>
	public interface IItemCollector : IComponentHost
	{
		void Attach(SettingsController controller);
		void Publish(ChangeBatch<ControlItem> changes);
	}
}
