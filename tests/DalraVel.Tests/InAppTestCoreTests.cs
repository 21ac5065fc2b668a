using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace DalraVel.Tests
{
	public class InAppTestCoreTests
	{
		[Fact]
		public void J1_15_AssertEqual_NumbersEachMismatchAndFlushLogsAndRestartsTheCount()
		{
			// ConnectionTest's highlight batch expects no gcd after bfrp; a point in fphn makes one, so each pass reports.
			var test = new ConnectionTest(new BenchmarkOptions { ghpp = 2, ChecksEnabled = true, CoreFeatures = new GridOptions { HighlightEnabled = true } }, InAppTestRunTests.Host());
			MapState.fphn.Add(new Coordinates());
			string log;
			try
			{
				log = ScreenApp.Log(() => { test.Prepare(); test.Prepare(); });
			}
			finally
			{
				MapState.fphn.Clear();
			}
			var lines = log.Replace("E/DalraVel: ", "").TrimEnd().Split(Environment.NewLine).Where(line => !line.StartsWith("lmmn.hgh x2")).ToArray();
			var flush = new[]
			{
				"".PadLeft(21) + "2 nbgp bfg(s).",
				"    1 - (rfg pfmp.lnmp hdhn != nmgp) : 1 != 0",
				"    2 - (rfg pfmp.lnmp hdhn != nmgp) : 1 != 0",
			};
			Assert.Equal(flush.Concat(flush), lines);
		}

		public static IEnumerable<object[]> Map()
		{
			yield return new object[] { typeof(SettingsBase), typeof(ChannelSettings) };
			yield return new object[] { typeof(IViewSettings), typeof(ViewSettings) };
			yield return new object[] { typeof(IThemeSource), typeof(ThemeSource) };
			yield return new object[] { typeof(IPanel), typeof(DebugPanel) };
			yield return new object[] { typeof(IItemsPanel), typeof(LivePanel) };
			yield return new object[] { typeof(IRemotePanel), typeof(RemotePanel) };
			yield return new object[] { typeof(ITransferHandler), typeof(DownloadManager) };
			yield return new object[] { typeof(IStorage), typeof(LocalStorage) };
			yield return new object[] { typeof(IDataItem), typeof(PanelBase) };
			yield return new object[] { typeof(IClock), typeof(SystemClock) };
			yield return new object[] { typeof(IDialogService), typeof(DialogService) };
			yield return new object[] { typeof(ISoundService), typeof(SoundService) };
			yield return new object[] { typeof(IHapticService), typeof(HapticService) };
			yield return new object[] { typeof(INotifier), typeof(Notifier) };
			yield return new object[] { typeof(IClipboardService), typeof(ClipboardService) };
			yield return new object[] { typeof(IImageCache), typeof(ImageCache) };
			yield return new object[] { typeof(IPreferences), typeof(Preferences) };
			yield return new object[] { typeof(IConnectivity), typeof(Connectivity) };
			yield return new object[] { typeof(IPlaybackController), typeof(PlaybackController) };
			yield return new object[] { typeof(IOrderListener), typeof(SessionController) };
			yield return new object[] { typeof(ISyncService), typeof(SyncService) };
			yield return new object[] { typeof(ExportOperation), typeof(ExportOperation) };
		}

		[Theory]
		[MemberData(nameof(Map))]
		public void J1_15_TypeMapFactory_CreatesTheMappedClassOfEachType(Type type, Type mapped)
		{
			MethodInfo create = typeof(TypeMapFactory).GetMethod("Create").MakeGenericMethod(type);
			Assert.IsType(mapped, create.Invoke(new TypeMapFactory(), null));
		}

		[Fact]
		public void TypeMapFactory_AnUnmappedTypeIsLoggedAndRethrown()
		{
			Exception thrown = null;
			string log = ScreenApp.Log(() => thrown = Record.Exception(() => new TypeMapFactory().Create<IServiceLocator>()));
			Assert.IsType<KeyNotFoundException>(thrown);
			Assert.Contains("E/DalraVel: System.Collections.Generic.KeyNotFoundException", log);
		}
	}
}
