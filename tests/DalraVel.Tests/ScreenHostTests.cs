using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace DalraVel.Tests
{
	public class ScreenHostTests
	{
		[Fact]
		public async Task J2_04_ScreenHosts_ComeWithTheirRuleAndServiceAndAreRegisteredWithTheSession()
		{
			MainActivity app = ScreenApp.Start();
			SessionHost session = ScreenApp.Screen<SessionHost>(app, "SessionHost");
			Assert.IsType<NoOpHandler>(session.ButtonRule);
			Assert.IsType<ConnectionMonitor>(session.Monitor);
			SceneController scene = ScreenApp.Screen<SceneController>(app, "SceneController");
			Assert.IsType<NoOpStateHandler>(scene.Rules);
			Assert.IsType<ContainerService>(scene.Container);
			PeerSession peer = ScreenApp.Screen<PeerSession>(app, "PeerSession");
			Assert.IsType<PeerHandle>(peer.Link);
			Assert.IsType<PeerRegistry>(peer.Registry);
			StubTradeController trade = ScreenApp.Screen<StubTradeController>(app, "StubTradeController");
			Assert.IsType<EmptyWorkflowStep>(trade.Processor);
			Assert.IsType<ModelObserver>(trade.Observer);

			// A no-op rule changes no control: its full load publishes an empty batch.
			var batches = new List<ChangeBatch<ListItem>>();
			trade.Committed += (sender, batch) => batches.Add(batch);
			trade.lmmn.ldpp.Items.Add(new LabelItem { Kind = LabelKind.Submit });
			await ScreenApp.Load(trade);
			Assert.Empty(Assert.Single(batches));
			// A peer's processor loads nothing.
			await peer.Link.HandleCommandAsync(null);
		}

		[Fact]
		public void Host_FindsEachControlByKindAndTypeAndPlacesGeneratedRows()
		{
			MainActivity app = ScreenApp.Start();
			LayoutHost host = app.Session.Find("SessionHost");
			NumericItem field = new NumericItem { nbpp = ControlKind.Delay };
			ListItem row = new ListItem { nbpp = ControlKind.Delay };
			ActionItem action = new ActionItem { nbpp = ControlKind.Delay };
			LabelItem keyed = new LabelItem { Kind = LabelKind.Delay, Key = "b" };
			host.lmmn.ldpp.Items.AddRange(new ListItem[] { field, row, action, new LabelItem { Kind = LabelKind.Delay, Key = "a" }, keyed });
			Assert.Same(field, host.GetNumeric(ControlKind.Delay));
			Assert.Same(row, host.GetItem(ControlKind.Delay));
			Assert.Same(action, host.GetAction(ControlKind.Delay));
			Assert.Same(keyed, host.GetLabel(LabelKind.Delay, "b"));
			Assert.Null(host.GetCombo(ControlKind.Delay));

			// A restricted control is not allowed; nor is one the screen lacks.
			host.lmmn.Restricted.Add("b");
			Assert.False(host.lmmn.IsAllowed(keyed));
			Assert.False(host.lmmn.IsAllowed(null));

			LabelItem generated = new LabelItem();
			host.nrpp.lrrp(generated, row);
			Assert.Equal(2, host.lmmn.ldpp.Items.IndexOf(generated));
			host.nrpp.cbhn(generated);
			Assert.DoesNotContain(generated, host.lmmn.ldpp.Items);
		}
	}
}
