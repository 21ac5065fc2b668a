namespace DalraVel
{
	// The roles of the app's services that TypeMapFactory maps to their classes. None of them adds a member.
	public interface IViewSettings
	{
	}

	public interface IThemeSource
	{
	}

	public interface IStorage
	{
	}

	public interface IClock
	{
	}

	public interface IDialogService
	{
	}

	public interface ISoundService
	{
	}

	public interface IHapticService
	{
	}

	public interface INotifier
	{
	}

	public interface IClipboardService
	{
	}

	public interface IImageCache
	{
	}

	public interface IPreferences
	{
	}

	public interface IConnectivity
	{
	}

	public interface IPlaybackController
	{
	}

	public interface IOrderListener
	{
	}

	public interface ISyncService
	{
	}
}
