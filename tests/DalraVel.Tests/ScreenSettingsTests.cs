using System.Threading.Tasks;
using Xunit;

namespace DalraVel.Tests
{
	public class ScreenSettingsTests
	{
		private static ControlItem Entry(RuntimeSession session, string key)
		{
			return session.GetOrder(key);
		}

		[Fact]
		public async Task J2_09_SettingsController_RunsTheOptionsPanelCommandsAndTheirFlags()
		{
			MainActivity app = ScreenApp.Start();
			RuntimeSession session = app.Session;
			AppSettings.rfhm.fqmn = true;
			AppSettings.rfhm.hdgm = false;
			AppSettings.hmcp = true;
			AppSettings.pfhm.grbp = AppSettings.pfhm.dmlp = AppSettings.pfhm.dmdm = false;
			SettingsController settings = new SettingsController(session.Options, session);
			Assert.IsType<NullItemCollector>(settings.View);

			await settings.ApplyCommandAsync("Simple");
			Assert.True(AppSettings.rfhm.hdgm);
			Assert.True(Entry(session, "Simple").IsChecked);
			Assert.Equal(Visibility.Visible, Entry(session, "AutomaticDetection.MResponsive").Visibility);
			Assert.Contains("Hold", session.Steps);

			await settings.ApplyCommandAsync("AutomaticDetection.MResponsive");
			Assert.Equal(ItemKind.MResponsive, AppSettings.rfhm.qcgm);
			Assert.Equal(ItemState.Active, Entry(session, "AutomaticDetection.MResponsive").State);
			Assert.Equal(ItemState.Normal, Entry(session, "AutomaticDetection.LResponsive").State);

			// The navigate-to box follows the flag that its tap toggles.
			await settings.ApplyCommandAsync("DNavigateTo");
			Assert.True(AppSettings.pfhm.dmlp);
			Assert.True(Entry(session, "DNavigateTo").IsChecked);

			// Picking the end side: with something to navigate, DAtStart shows and DAtEnd hides.
			session.Summary.qfdm = 2;
			await settings.ApplyCommandAsync("DAtEnd");
			Assert.True(AppSettings.pfhm.dmdm);
			Assert.Equal(Visibility.Visible, Entry(session, "DAtStart").Visibility);
			Assert.Equal(Visibility.Hidden, Entry(session, "DAtEnd").Visibility);
			Assert.True(session.IsPaused);

			// A disabled entry ignores its tap.
			Entry(session, "Simple").IsDisabled = true;
			await settings.ApplyCommandAsync("Simple");
			Assert.True(AppSettings.rfhm.hdgm);

			settings.RefreshAll(session.CreateQuery());
			Assert.Equal(Visibility.Visible, Entry(session, "UsePamphlets").Visibility);
			settings.Dispose();
		}
	}
}
