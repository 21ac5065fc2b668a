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
			frgm = kind;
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

		// ChartOrderManager: which of its switches a switch menu enables.
		public bool IsPrimary;
		public bool IsReversed;

		// ScreenBase: the scene as a screen shows it: its kind (frgm), its colour (gph, stepped by the auto-advance at
		// the rate fph; pnh is the colour kept when an input stops it) and the opacity it is drawn with (cnh), its
		// board's picture (mmrp, above); whether it has a backdrop (fncp), is dragged (lrpn), shows its board node and takes no
		// input on its panels (plbp), has stopped (qrbp), shows a result for its left (mlgp) or right (dppn) panel,
		// hides its shared corner tiles (chfp) and shows its restart button (mbmp); the state its controller and tiles
		// follow (hrrn); its countdown: on (prg), its length in seconds (gbg) and the share of it reached (hrg); how far
		// it is moved up (fnqn), and the replay's own place (llbp, fpfp); its carousel's axis and transitions (dbhp,
		// mccp, dbhm); and nlbp, mncm as the screen sets them.
		public EffectKind frgm;
		public PointSpec gph = new PointSpec();
		public PointSpec pnh;
		public double fph;
		public double cnh = 1;
		public bool fncp, lrpn, nlbp, llbp, mlgp, dppn, plbp, qrbp, chfp, mbmp, prg;
		public NodeState hrrn = NodeState.Visible;
		public double gbg, hrg, fnqn;
		public SceneDescription fpfp;
		public int mncm;
		public LineStyle dbhp;
		public TransitionStyle mccp, dbhm;

		/// <summary>
		/// The zone a drag of the scene works on: any zone but None (Default) marks it dragged.
		/// </summary>
		public void hnpp(ViewState zone)
		{
			lrpn = zone != ViewState.None;
		}

		// RenderBenchmark (SummaryTest): the size of its page's frame (crdp), its content (four lists of items) and whether it is built.
		public List<List<IDocumentItem>> Content = new List<List<IDocumentItem>>();
		public bool IsBuilt;

		public void SetSize(Size size)
		{
			crdp.Size = size;
		}

		public void SetContent(List<IDocumentItem> first, List<IDocumentItem> second, List<IDocumentItem> third, List<IDocumentItem> fourth)
		{
			Content = new List<List<IDocumentItem>> { first, second, third, fourth };
		}

		public void Build()
		{
			IsBuilt = true;
		}

		// ExportTest: the catalogue entry the scene comes from (its uid) and the layer it is drawn on.
		public string SourceUid;
		public int LayerId;
	}
}
