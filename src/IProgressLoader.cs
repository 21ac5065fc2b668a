using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// Loads a screen's controls: into a batch the caller publishes, or in full, published by itself.
	/// </summary>
	public interface IProgressLoader
	{
		Task LoadAsync();
		Task LoadAsync(ChangeBatch<ListItem> changes);
	}
}
