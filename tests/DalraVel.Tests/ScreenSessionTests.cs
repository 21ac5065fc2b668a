using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace DalraVel.Tests
{
	public class ScreenSessionTests
	{
		[Fact]
		public void J2_01_RuntimeSession_ResolvesEachRegistrationToItsClassAndFindsTheScreens()
		{
			MainActivity app = ScreenApp.Start();
			RuntimeSession session = app.Session;
			Assert.IsType<ServiceLocator>(session.Resolver);
			Assert.Same(SessionState.CurrentView, session.Value);
			var registered = new Dictionary<Type, Type>
			{
				{ typeof(IExecutionContext), typeof(NullEditorView) }, { typeof(ModelObserver), typeof(ModelObserver) },
				{ typeof(IDataSource), typeof(NullView) }, { typeof(PeerRegistry), typeof(PeerRegistry) },
				{ typeof(IItemCollector), typeof(NullItemCollector) }, { typeof(ConnectionMonitor), typeof(ConnectionMonitor) },
				{ typeof(ContainerService), typeof(ContainerService) }, { typeof(IGroupManager), typeof(SessionController) },
				{ typeof(IComponentHost), typeof(NullListView) }, { typeof(IVisualHost), typeof(NullEditorView2) },
				{ typeof(ILogWriter), typeof(ReportViewer) }, { typeof(IPollingTask), typeof(StatusController) },
				{ typeof(ISessionView), typeof(NullMenuController) }, { typeof(IInstrumentFeed), typeof(NullDialogHandler) },
				{ typeof(IAccountBroker), typeof(AccountBroker) }, { typeof(IPortfolioOperations), typeof(SessionHandler) },
				{ typeof(IPositionManager), typeof(OrderController) }, { typeof(IRealTimeSource), typeof(PlaybackSession) },
				{ typeof(IBoundedProcessor), typeof(NullSession) }, { typeof(IQueueProcessor), typeof(ViewControl) },
			};
			foreach (var pair in registered)
			{
				object made = typeof(IServiceLocator).GetMethod("Resolve").MakeGenericMethod(pair.Key).Invoke(session.Resolver, null);
				Assert.IsType(pair.Value, made);
			}
			// Every Resolve builds a new instance.
			Assert.NotSame(session.Resolver.Resolve<IComponentHost>(), session.Resolver.Resolve<IComponentHost>());

			Assert.Equal(new[] { "SessionHost", "SceneController", "PeerSession", "StubTradeController", "OrderFormController",
				"PropertyListBuilder", "SummaryPanelBuilder", "PanelController", "ReportBuilder" },
				session.ListSessions().Select(state => state.Key));
			Assert.IsType<OrderController>(session.Find("PropertyListBuilder").mpfm);
			Assert.Null(session.Find("nothing"));
		}

		[Fact]
		public void Resolve_OfATypeNotRegistered_ThrowsAndLogsTheError()
		{
			string log = ScreenApp.Log(() => Assert.Throws<KeyNotFoundException>(() => new ServiceLocator().Resolve<IMenuItem>()));
			Assert.Contains("E/DalraVel: System.Collections.Generic.KeyNotFoundException", log);
		}

		[Fact]
		public void Session_DispatchOnAClosedSessionFaultsTheEntryInsteadOfQueuingIt()
		{
			RuntimeSession session = new RuntimeSession(new ServiceLocator());
			ListItem2 faulted = null;
			session.Faulted += (sender, e) => faulted = e.Item;
			ItemRef entry = new ItemRef { Code = "a" };
			session.Dispatch(entry);
			Assert.Same(entry, faulted);
			Assert.Empty(session.Queue);

			session.OpenAsync2();
			session.Dispatch(entry);
			session.SubmitAsync();
			Assert.Equal(new object[] { entry }, session.Sent);
			Assert.Empty(session.Queue);
		}
	}
}
