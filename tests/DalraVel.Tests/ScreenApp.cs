// The screens call the app's settings hub AppSettings (src/AppSettings.cs); the tests use the same name.
global using AppSettings = DalraVel.ContentLoaders;
using System.IO;
using System.Threading.Tasks;

namespace DalraVel.Tests
{
	/// <summary>
	/// Starts the app as the host does and hands back its activity, with the screens' shared settings
	/// back at their start values first.
	/// </summary>
	public static class ScreenApp
	{
		public static MainActivity Start()
		{
			AppSettings.ShowAll = AppSettings.IsAdvanced = AppSettings.IsReadOnly = AppSettings.IsOffline = false;
			AppSettings.hmcp = AppSettings.gpbp = false;
			AppSettings.Hosts.Clear();
			AppSettings.GroupState = new GroupState();
			AppSettings.Workspace = new WorkspaceState();
			AppSettings.Preferences.ItemOrder.Clear();
			AppSettings.Preferences.IsConnected = false;
			AppSettings.Preferences.ActiveFilter = AppSettings.Preferences.Mode = ItemKind.None;
			// The host's UI loop stays the thread's context when it stops; the test's own comes back.
			var context = System.Threading.SynchronizationContext.Current;
			var (code, log, activity) = StartTests.Start();
			System.Threading.SynchronizationContext.SetSynchronizationContext(context);
			Xunit.Assert.Equal(0, code);
			return (MainActivity)activity;
		}

		/// <summary>
		/// The log lines that an action writes.
		/// </summary>
		public static string Log(System.Action action)
		{
			var saved = System.Console.Out;
			var log = new StringWriter();
			System.Console.SetOut(log);
			try
			{
				action();
			}
			finally
			{
				System.Console.SetOut(saved);
			}
			return log.ToString();
		}

		public static T Screen<T>(MainActivity app, string key) where T : LayoutHost
		{
			return (T)app.Session.Find(key);
		}

		public static Task Load(LayoutHost host)
		{
			return ((ButtonRuleBase)host.Processor).LoadAsync();
		}
	}
}
