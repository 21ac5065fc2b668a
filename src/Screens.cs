using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The app's screens on a runtime session: the four screen hosts, each with the rule and the service
	/// it sets up itself, and a screen for each rule with the presenter it drives. Each screen's state
	/// is keyed by the name of its class.
	/// </summary>
	public static class Screens
	{
		public static List<LayoutHost> Open(IRuntimeSession session)
		{
			return new List<LayoutHost>
			{
				new SessionHost(new HostContext { Key = "SessionHost" }, session),
				new SceneController(new HostContext { Key = "SceneController" }, session),
				new PeerSession(new HostContext { Key = "PeerSession" }, session),
				new StubTradeController(new HostContext { Key = "StubTradeController" }, session),
				Screen(new ControlMap(new TradeSession { Key = "OrderFormController" }, session), host => new OrderFormController(host), session.Resolver.Resolve<IPortfolioOperations>()),
				Screen(new ControlMap(new HostControl { Key = "PropertyListBuilder" }, session), host => new PropertyListBuilder(host), session.Resolver.Resolve<IPositionManager>()),
				Screen(new ControlMap(new ReportSettings { Key = "SummaryPanelBuilder" }, session), host => new SummaryPanelBuilder(host), session.Resolver.Resolve<IRealTimeSource>()),
				Screen(new ControlMap(new PanelState { Key = "PanelController", Document = new HostContext { Sources = { new ItemSource() } } }, session), host => new PanelController(host), session.Resolver.Resolve<IQueueProcessor>()),
				Screen(new fgnn(new ESI { Key = "ReportBuilder" }, session), host => new ReportBuilder(host), session.Resolver.Resolve<IAccountBroker>())
			};
		}

		private static LayoutHost Screen(LayoutHost host, System.Func<LayoutHost, ButtonRuleBase> rule, object presenter)
		{
			host.Processor = rule(host);
			host.mpfm = (ILifecycleComponent)presenter;
			host.npqm.Resolver.Resolve<ModelObserver>().Attach(host);
			return host;
		}
	}
}
