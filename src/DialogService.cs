namespace DalraVel
{
	/// <summary>
	/// The app's dialog service (TypeMapFactory's IDialogService). It adds no member.
	/// </summary>
	public class DialogService : IDialogService
	{
	}
}
