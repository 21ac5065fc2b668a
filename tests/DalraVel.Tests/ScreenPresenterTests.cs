using Xunit;

namespace DalraVel.Tests
{
	public class ScreenPresenterTests
	{
		[Fact]
		public void J2_10_PresentersAndViewsFromTheLocator_TakeEveryCallAndGiveTheirFixedAnswers()
		{
			IServiceLocator locator = ScreenApp.Start().Session.Resolver;
			NullSession bounded = (NullSession)locator.Resolve<IBoundedProcessor>();
			Assert.Equal(ScreenKind.LogOff, bounded.Status);
			Assert.True(bounded.IsRunning() && bounded.IsPaused());
			OrderController positions = (OrderController)locator.Resolve<IPositionManager>();
			Assert.Equal(ScreenKind.Glasses, positions.Status);
			Assert.Equal(0m, positions.GetBalance());
			PlaybackSession playback = (PlaybackSession)locator.Resolve<IRealTimeSource>();
			Assert.Equal(ScreenKind.Loaded, playback.Status);
			Assert.Equal(0.0, playback.GetBalance());
			Assert.Equal(ScreenKind.Undefined, ((SessionHandler)locator.Resolve<IPortfolioOperations>()).Status);
			Assert.Equal(ScreenKind.Default, ((ViewControl)locator.Resolve<IQueueProcessor>()).Status);
			Assert.Null(((SessionController)locator.Resolve<IGroupManager>()).Owner);
			Assert.Null(((StatusController)locator.Resolve<IPollingTask>()).Owner);

			// The presenters take a published batch and drop it.
			foreach (IEventSource presenter in new IEventSource[] { bounded, positions, playback })
			{
				presenter.Commit(new ChangeBatch<ListItem>(new LabelItem()));
			}

			NullEditorView menuView = (NullEditorView)locator.Resolve<IExecutionContext>();
			Assert.True(menuView.IsReady());
			Assert.False(menuView.CanExecute(ItemKind.ShowAll));
			NullView source = (NullView)locator.Resolve<IDataSource>();
			Assert.NotSame(source.Context, source.Context);
			NullListView column = (NullListView)locator.Resolve<IComponentHost>();
			Assert.Equal(ViewLayout.Hidden, column.Layout);
			Assert.Equal(0, column.GetOpacity());
			Assert.Null(((ReportViewer)locator.Resolve<ILogWriter>()).Format("text"));

			StaticTickSource ticks = new StaticTickSource("quote", 4);
			Assert.Equal(("quote", 4, 2, 8), (ticks.Value, ticks.BidCount, ticks.AskCount, ticks.Depth));
		}
	}
}
