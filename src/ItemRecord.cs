namespace DalraVel
{
	/// <summary>
	/// A saved row of a menu or panel: its key, whether it shows, and its state.
	/// </summary>
	public class ItemRecord
	{
		public string Key { get; set; }
		public bool IsVisible { get; set; } = true;
		public ItemState hrdm { get; set; }
	}
}
