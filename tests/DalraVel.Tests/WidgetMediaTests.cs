using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using static DalraVel.Tests.WidgetBaseTests;

namespace DalraVel.Tests
{
	public class WidgetMediaTests
	{
		static byte[] Box(string type, params byte[][] content)
		{
			var body = content.SelectMany(b => b).ToArray();
			int size = body.Length + 8;
			return new byte[] { (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size }.Concat(Encoding.ASCII.GetBytes(type)).Concat(body).ToArray();
		}

		static byte[] Int(int value) { return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }; }

		static byte[] Track(string handler, string language)
		{
			int code = language.Aggregate(0, (c, ch) => c << 5 | (ch - 0x60));
			var mdhd = Box("mdhd", Int(0), Int(0), Int(0), Int(1000), Int(0), Int(code << 16));
			var hdlr = Box("hdlr", Int(0), Int(0), Encoding.ASCII.GetBytes(handler));
			return Box("trak", Box("mdia", mdhd, hdlr));
		}

		/// <summary>A movie of the given length with a video track and a sound track in each language given.</summary>
		public static string Movie(int milliseconds, params string[] languages)
		{
			string path = Path.Combine(Path.GetTempPath(), "dalravel-" + Guid.NewGuid().ToString("N") + ".mp4");
			var mvhd = Box("mvhd", Int(0), Int(0), Int(0), Int(1000), Int(milliseconds));
			File.WriteAllBytes(path, Box("moov", new[] { mvhd, Track("vide", "und") }.Concat(languages.Select(language => Track("soun", language))).ToArray()));
			return path;
		}

		static ContentSource Source(string path)
		{
			return new ContentSource { Storage = new ResponseEntry(ResourceKind.no_known_unit, true, null, 0), Kind = MediaKind.Video, FileName = path };
		}

		[Fact]
		public void J1_10_Video_LoadsPlaysPausesSeeksAndReportsItsTracks()
		{
			var (context, loop) = Host();
			var player = new ViewHost(context) { DebugName = "v" };
			var events = new List<string>();
			player.Loaded += (s, e) => events.Add("loaded");
			player.Playing += (s, e) => events.Add("playing");
			player.Seeked += (s, e) => events.Add("seeked");
			player.Finished += (s, e) => events.Add("finished");
			var source = Source(Movie(600, "eng", "fra"));
			Done(loop, player.LoadAsync(source, null));
			Assert.False(source.HasError);
			Run(loop, () => events.Count == 2, 2000);
			Assert.Equal(new[] { "loaded", "playing" }, events);
			Assert.True(player.IsReady());
			Assert.Equal(600.0, player.GetDuration());
			Assert.Equal((2, "eng", "fra"), (player.GetTrackCount(), player.GetTrackName(0), player.GetTrackName(1)));
			player.SelectTrack(1);

			player.SetVolume(0.4);
			player.SetMuted(true);
			Assert.Equal(0.0, player.GetVolume());
			player.SetMuted(false);
			Assert.Equal(0.4, player.GetVolume());

			player.Pause();
			double paused = player.GetPosition();
			player.SeekTo(500);
			Run(loop, () => events.Count == 3, 2000);
			Assert.Equal("seeked", events[2]);
			Assert.Equal(500.0, player.GetPosition());
			Assert.True(paused < 500);
			player.Play();
			Run(loop, () => events.Count == 4, 2000);
			Assert.Equal("finished", events[3]);
			Assert.Equal(600.0, player.GetPosition());

			Done(loop, player.LoadAsync(Source(Movie(300, "deu")), null));
			Run(loop, () => events.Count == 6, 2000);
			Assert.Equal((1, "deu"), (player.GetTrackCount(), player.GetTrackName(0)));
			player.Dispose();
		}

		[Fact]
		public void AFileThatCannotBeOpenedStopsThePlayer()
		{
			var (context, loop) = Host();
			var player = new VideoPlayer(context) { DebugName = "v" };
			bool stopped = false;
			player.Stopped += (s, e) => stopped = true;
			Done(loop, player.LoadAsync(Source("/nonexistent/dalravel.mp4"), null));
			Run(loop, () => stopped, 2000);
			Assert.True(stopped);
			Assert.False(player.IsReady());

			var broken = new ContentSource { Storage = new ResponseEntry(ResourceKind.csv, true, null, 0), Kind = MediaKind.Video, FileName = "x.mp4" };
			Done(loop, player.LoadAsync(broken, null));
			Assert.True(broken.HasError);
		}
	}
}
