using System;
using System.Collections.Generic;

namespace DalraVel
{
	public class TypeMapFactory : StateBlock
	{
		private IDictionary<Type, Type> typeMap;

		public TypeMapFactory() {
			typeMap = new Dictionary<Type, Type>();
			typeMap.Add(typeof(SettingsBase), typeof(ChannelSettings));
			typeMap.Add(typeof(IViewSettings), typeof(ViewSettings));
			typeMap.Add(typeof(IThemeSource), typeof(ThemeSource));
			typeMap.Add(typeof(IPanel), typeof(DebugPanel));
			typeMap.Add(typeof(IItemsPanel), typeof(LivePanel));
			typeMap.Add(typeof(IRemotePanel), typeof(RemotePanel));
			typeMap.Add(typeof(ITransferHandler), typeof(DownloadManager));
			typeMap.Add(typeof(IStorage), typeof(LocalStorage));
			typeMap.Add(typeof(IDataItem), typeof(PanelBase));
			typeMap.Add(typeof(IClock), typeof(SystemClock));
			typeMap.Add(typeof(IDialogService), typeof(DialogService));
			typeMap.Add(typeof(ISoundService), typeof(SoundService));
			typeMap.Add(typeof(IHapticService), typeof(HapticService));
			typeMap.Add(typeof(INotifier), typeof(Notifier));
			typeMap.Add(typeof(IClipboardService), typeof(ClipboardService));
			typeMap.Add(typeof(IImageCache), typeof(ImageCache));
			typeMap.Add(typeof(IPreferences), typeof(Preferences));
			typeMap.Add(typeof(IConnectivity), typeof(Connectivity));
			typeMap.Add(typeof(IPlaybackController), typeof(PlaybackController));
			typeMap.Add(typeof(IOrderListener), typeof(SessionController));
			typeMap.Add(typeof(ISyncService), typeof(SyncService));
			typeMap.Add(typeof(ExportOperation), typeof(ExportOperation));
		}

		public T Create<T>() {
			try {
				return (T)Activator.CreateInstance(typeMap[typeof(T)]);
			} catch (Exception ex) {
				ConsoleLogger.Error(ex.ToString());
				throw;
			}
		}
	}
}
