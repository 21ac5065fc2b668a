using System;
using System.IO;
using System.Text;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;

namespace DalraVel.Tests
{
	public class WidgetFileTests
	{
		static StreamAdapter Text(string text)
		{
			return new StreamAdapter(new MemoryStream(Encoding.UTF8.GetBytes(text)));
		}

		/// <summary>Pages of 100 by 34 pixels: two lines of at most 14 characters of a 14-pixel text.</summary>
		static (GradientBuilder scene, ContainerFrame frame, ShadowedTextLabel label) Page(object context)
		{
			var scene = new GradientBuilder();
			scene.crdp = new Bounds(0, 0, 100, 34);
			return (scene, new ContainerFrame(context) { DebugName = "f" }, new ShadowedTextLabel(context) { DebugName = "l" });
		}

		[Fact]
		public void J1_14_TextAndFiles_ReflowPagesTurnBothWaysAndStoresServeTheirFolders()
		{
			var (context, loop) = Host();
			var (scene, frame, label) = Page(context);
			var source = Text("one two three four five six seven eight nine ten eleven twelve");
			Done(loop, TextReflow.ReflowLines(scene, frame, source, Direction.None, 0, label));
			var state = scene.pdlm;
			Assert.Equal("one two three four five six ", state.cnmp.lbmm);
			Assert.True(state.cnmp.cnbp);
			Assert.Null(state.dlhn);
			Assert.Equal(state.cnmp.nblp + 1, state.dlln.plpm);
			string second = state.dlln.lbmm;

			Done(loop, TextReflow.ReflowLines(scene, frame, source, Direction.PageForward, 0, label));
			Assert.Equal(second, state.cnmp.lbmm);
			Assert.Equal("one two three four five six ", state.dlhn.lbmm);
			Done(loop, TextReflow.ReflowLines(scene, frame, source, Direction.PageBack, 0, label));
			Assert.Equal("one two three four five six ", state.cnmp.lbmm);
			Assert.Equal(second, state.dlln.lbmm);

			Assert.Equal("/", ViewUtils.CreateHandler(new ResponseEntry(ResourceKind.no_known_unit, true, null, 0), MediaKind.Video).RootPath);
			Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ViewUtils.CreateHandler(new ResponseEntry(ResourceKind.one_collection, true, null, 0), MediaKind.Text).RootPath);
			var movies = ViewUtils.CreateHandler(new ResponseEntry(ResourceKind.one_product_doc, true, null, 0), MediaKind.Video);
			Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Movies"), movies.RootDirectory.FullName);
			Assert.Null(ViewUtils.CreateHandler(new ResponseEntry(ResourceKind.csv, true, null, 0), MediaKind.Text));

			string name = "dalravel-" + Guid.NewGuid().ToString("N") + ".txt";
			TextFiles.WriteText("saved", name);
			string written = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), name);
			Assert.Equal("saved", File.ReadAllText(written));
			File.Delete(written);
			var read = TextFiles.ReadAssetTextAsync("Icons/dcdn.png", context);
			Done(loop, read);
			Assert.Equal(new StreamReader(context.Assets.Open("Icons/dcdn.png")).ReadToEnd(), read.Result);
		}

		[Fact]
		public void APageBackFromTheEndRebuildsThePreviousPageBackwardToAWordEdge()
		{
			var (context, loop) = Host();
			var (scene, frame, label) = Page(context);
			var source = Text("one two three four five six seven eight nine ten eleven twelve");
			Done(loop, TextReflow.ReflowLines(scene, frame, source, Direction.None, 40, label));
			var state = scene.pdlm;
			Assert.Equal(40, state.cnmp.plpm);
			Assert.False(state.cnmp.cnbp);
			Assert.Equal(39, state.dlhn.nblp);
			Assert.True(state.cnmp.qlbp);
			Assert.Null(state.dlln);
		}

		[Fact]
		public void AWordLongerThanThePageIsCutWithoutReadingPastTheText()
		{
			var (context, loop) = Host();
			var (scene, frame, label) = Page(context);
			var source = Text(new string('x', 40));
			Done(loop, TextReflow.ReflowLines(scene, frame, source, Direction.None, 39, label));
			var state = scene.pdlm;
			Assert.Equal(39, state.cnmp.nblp);
			Assert.Equal(state.cnmp.plpm - 1, state.dlhn.nblp);
			Assert.Equal((11L, 28, false), (state.dlhn.plpm, state.dlhn.lbmm.Length, state.dlhn.cnbp));

			var adapter = Text("abcdef");
			Assert.Equal(4, adapter.Seek(-2, SeekOrigin2.End));
			var buffer = new byte[2];
			Assert.Equal(2, adapter.Read(buffer, 0, 2));
			Assert.Equal("ef", Encoding.UTF8.GetString(buffer));
			adapter.Dispose();
			Assert.Throws<ObjectDisposedException>(() => adapter.Position = 0);
		}
	}
}
