using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// What draws a scene: the Android context that its views are made in, the page panel's settings and row
	/// styles, its panes, and what the user asked of it last (the item opened, page or file selected, path or
	/// value renamed) and how often it was refreshed.
	/// </summary>
	public class SceneRenderer
	{
		public object Context;
		public PanelSettings Settings = new PanelSettings();
		public RenderWrapper Styles;
		public List<ElementWrapper> Panes = new List<ElementWrapper>();
		public string Opened;
		public int SelectedPage = -1;
		public int SelectedFile = -1;
		public KeyValuePair<string, string> Renamed;
		public int Refreshes;

		public SceneRenderer(object context)
		{
			Context = context;
			Styles = new RenderWrapper(this, null, null);
		}

		public Task OpenAsync(string key)
		{
			Opened = key;
			return Task.CompletedTask;
		}

		public void Refresh() { Refreshes++; }
		public void SelectPage(int index) { SelectedPage = index; }
		public void SelectFile(int index) { SelectedFile = index; }
		public void RenamePath(string path, string name) { Renamed = new KeyValuePair<string, string>(path, name); }
		public void RenameValue(decimal value, string name) { Renamed = new KeyValuePair<string, string>(value.ToString(System.Globalization.CultureInfo.InvariantCulture), name); }

		// ScreenBase: a scene screen hands on its scene once it is built: the scene is opened (its key) and drawn.
		public void fnqp(SceneDescription scene) { Opened = scene.Key; Refresh(); }

		// RenderBenchmark: a renderer made for a scene's wrapper in the test host; disposing it lets the wrapper go.
		public SceneRenderer(RenderWrapper styles, object context) : this(context)
		{
			Styles = styles;
		}

		public void Dispose()
		{
			Styles.Dispose();
		}
	}
}
