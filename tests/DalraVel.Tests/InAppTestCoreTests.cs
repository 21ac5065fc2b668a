using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

namespace DalraVel.Tests
{
	public class InAppTestCoreTests
	{
		/// <summary>An in-app test whose checks the test makes itself.</summary>
		class Probe : TestCaseBase
		{
			public Probe() : base(new BenchmarkOptions { ghpp = 1 }, new HostContext()) { }
			public override void Prepare() { }
			public override Task RunAsync() { return Task.CompletedTask; }
			public void Check(string name, object expected, object actual) { AssertEqual(name, expected, actual); }
			public void Flush() { FlushMessages(); }
		}

		[Fact]
		public void J1_15_AssertEqual_NumbersEachMismatchAndFlushLogsAndRestartsTheCount()
		{
			var probe = new Probe();
			string log = ScreenApp.Log(() =>
			{
				probe.Check("a", 1, "1");
				probe.Check("b", 1, 2);
				probe.Check("c", "x", "y");
				probe.Flush();
				probe.Check("d", true, false);
				probe.Flush();
				probe.Flush();
			});
			var lines = log.Replace("E/DalraVel: ", "").TrimEnd().Split(Environment.NewLine);
			Assert.Equal(new[]
			{
				"".PadLeft(21) + "2 nbgp bfg(s).",
				"    1 - (rfg b hdhn != nmgp) : 1 != 2",
				"    2 - (rfg c hdhn != nmgp) : x != y",
				"".PadLeft(21) + "1 nbgp bfg(s).",
				"    1 - (rfg d hdhn != nmgp) : True != False",
				"".PadLeft(21) + "hgln nbgp qdg.",
			}, lines);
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
