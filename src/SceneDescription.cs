using System.Collections.Generic;
using System.Linq;

namespace DalraVel
{
	/// <summary>
	/// The description of a scene: a debug item with its page, and the element placed on it (its colour and
	/// frame), which a drag moves and a commit keeps only when it lies inside the area.
	/// </summary>
	public class SceneDescription : DebugItem
	{
		public string ColorName = "White";
		/// <summary>
		/// What playback does at the end of the scene's page.
		/// </summary>
		public ScrollEndMode EndMode;
		private Point grab = new Point();

		/// <summary>
		/// Takes the element at the point: later moves keep the point where it was taken.
		/// </summary>
		public void BringToFront(Point point)
		{
			grab = new Point(point.X - Layout.Frame.Location.X, point.Y - Layout.Frame.Location.Y);
		}

		public void MoveTo(Point point, Size area)
		{
			Layout.Frame.Location = new Point(point.X - grab.X, point.Y - grab.Y);
		}

		/// <summary>
		/// True when the element lies wholly inside the area.
		/// </summary>
		public bool TryCommit(Size area)
		{
			var frame = Layout.Frame;
			return frame.Location.X >= 0 && frame.Location.Y >= 0 && frame.Location.X + frame.Size.Width <= area.Width && frame.Location.Y + frame.Size.Height <= area.Height;
		}

		// GridTest: the scene's origin, where Reset puts its viewport; its frame and viewport size; the handle
		// sources of its corners, and its theme.
		public Point Origin = new Point();
		public List<ResourceSource> Handles = new List<ResourceSource>();
		public Theme Theme = ContentLoaders.qrc;

		public void SetOrigin(Point origin)
		{
			Origin = origin;
		}

		public void SetFrame(Point location, Size size)
		{
			Layout.Frame = new Bounds(location.X, location.Y, size.Width, size.Height);
		}

		public void SetViewport(Size size)
		{
			Viewport.Size = size;
		}

		public void Reset()
		{
			Viewport.Location = Origin.Clone();
		}

		// ConnectionTest: a scene is made of a kind of source; its board image (mmrp); the items it takes, each
		// marked with a kind by the call that adds it (ldpp.gqqn), and the kinds among them (grrn, after nfhp).
		public class SceneItems
		{
			public List<IDirtyState> gqqn = new List<IDirtyState>();
		}

		public string mmrp = "Camera.png";
		public SceneItems ldpp = new SceneItems();
		public List<TimeInForce> grrn = new List<TimeInForce>();

		public SceneDescription()
		{
		}

		public SceneDescription(EffectKind kind)
		{
		}

		public void lqg(HeaderSpec item) { Add(item, TimeInForce.frn); }
		public void lrl(TempSource item) { Add(item, TimeInForce.grn); }
		public void gbl(StopOrderSpec item) { Add(item, TimeInForce.hrn); }
		public void bdl(DependencyItem item) { Add(item, TimeInForce.irn); }

		private void Add(IDirtyState item, TimeInForce kind)
		{
			item.rdrn = kind;
			ldpp.gqqn.Add(item);
		}

		public void nfhp()
		{
			grrn = ldpp.gqqn.Select(item => item.rdrn).Distinct().ToList();
		}

		// ExportTest: the catalogue entry the scene comes from (its uid) and the layer it is drawn on.
		public string SourceUid;
		public int LayerId;
	}
}
