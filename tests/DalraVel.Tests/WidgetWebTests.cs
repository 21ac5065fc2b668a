using System.Collections.Generic;
using System.Linq;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;

namespace DalraVel.Tests
{
	public class WidgetWebTests
	{
		static string Lines(int count)
		{
			return string.Join("\n", Enumerable.Range(1, count).Select(i => "<p>" + i + "</p>"));
		}

		[Fact]
		public void J1_09_Browser_LoadsPagesGoesBackAndForwardAndScrolls()
		{
			var (context, loop) = Host();
			var browser = new BrowserView(context) { DebugName = "b" };
			browser.SetBounds(0, 0, 300, 190);
			var events = new List<string>();
			browser.PageStarted += (s, e) => events.Add("started");
			browser.PageFinished += (s, e) => events.Add("finished");
			browser.ScrollChanged += (s, e) => events.Add("scrolled");
			browser.LoadHtml(Lines(100));
			Run(loop, () => events.Count == 2, 2000);
			Assert.Equal(new[] { "started", "finished" }, events);
			Assert.Equal(1900, browser.ScaledContentHeight);

			Done(loop, browser.ScrollToPercentAsync(50));
			Assert.Equal(950.0, browser.ScrollOffset.Y);
			Assert.Equal("scrolled", events[2]);
			Done(loop, browser.ScrollToBottom());
			Assert.Equal(1900 - 190, browser.ScrollOffset.Y);

			browser.LoadUrl("example.org/a", 0, 0);
			Assert.Equal("http://example.org/a", browser.LoadedUrl);
			Assert.True(browser.CanGoBack());
			browser.GoBackIfPossible();
			Assert.Equal((false, true), (browser.CanGoBack(), browser.CanGoForward()));
			browser.GoForwardIfPossible();
			Assert.Equal("http://example.org/a", browser.LoadedUrl);
			browser.Dispose();
		}
	}
}
