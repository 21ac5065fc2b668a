using System;
using System.Collections.Generic;
using System.IO;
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

		static ContentSource Document(string text)
		{
			string path = Path.Combine(Path.GetTempPath(), "dalravel-" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(path, text);
			return new ContentSource { Storage = new ResponseEntry(ResourceKind.no_known_unit, true, null, 0), Kind = MediaKind.Text, DocumentName = path };
		}

		[Fact]
		public void PlaybackScrollsAPageEachTickAndAdvancesToTheNextItemAtItsEnd()
		{
			var (context, loop) = Host();
			var frame = new ContainerFrame(context) { DebugName = "f" };
			var clip = new ClipWrapper(new SceneRenderer(context), new ClipBuilder { EndMode = ScrollEndMode.Advance }, frame);
			var player = new PlaybackController { TickInterval = 30 };
			var first = Document(string.Join("\n", Enumerable.Range(1, 30).Select(i => "line " + i)));
			var second = Document("second & last");
			player.Session.Items.AddRange(new[] { first, second });
			player.Session.Viewport = new Bounds(0, 0, 300, 190);
			player.Initialize(clip);
			var browser = (BrowserView)frame.Children[0];
			var offsets = new List<double>();
			browser.ScrollChanged += (s, e) => offsets.Add(browser.ScrollOffset.Y);
			Done(loop, player.LoadMedia(first, 0));
			player.StartPlayback();
			Run(loop, () => clip.IsComplete, 5000);
			Assert.Equal(new[] { 190.0, 380.0 }, offsets.Take(2));
			Assert.Equal("<html><body><pre>second &amp; last</pre></body></html>", ((Android.Webkit.WebView)browser.Container.GetChildAt(0)).Data);
			Assert.Equal("file://" + Path.GetTempPath(), browser.LoadedUrl);
			Assert.True(clip.IsComplete);
			Assert.Equal(NodeState.Hidden, browser.State);
			player.Dispose();
		}
	}
}
