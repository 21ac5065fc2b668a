using System.Collections.Generic;
using System.Linq;

namespace DalraVel
{
	// HostContext: one class for a screen's state (002: its controls, permissions and the flags its rules read) and 001's test host (the end block).
	public class HostContext
	{
		public string Key { get; set; }
		public bool IsEnabled { get; set; } = true;
		public bool IsAvailable { get; set; } = true;
		public bool IsExpanded { get; set; }
		public Visibility State { get; set; } = Visibility.Visible;
		public ScreenLayout Layout { get; } = new ScreenLayout();
		public HostContext Document { get; set; }
		public HostContext Parent { get; set; }
		public bool LinkEnabled { get; set; }

		/// <summary>
		/// The controls of the screen, which its rules find by kind.
		/// </summary>
		public ControlList ldpp { get; } = new ControlList();

		/// <summary>
		/// The keys of the controls that this screen may not show.
		/// </summary>
		public HashSet<string> Restricted { get; } = new HashSet<string>();

		public List<SourceItem> Sources { get; } = new List<SourceItem>();
		public EditorModel fpfp { get; set; }
		public MenuRoot hlgp { get; set; }
		public bool rnbp;

		// The flags and values that ButtonRuleBase's steps read.
		public int pch, gldm, pldm, lpmp, fmmp, gph, cnh, fph;
		public bool bpcp, rpbp, hbpn, nldm, llbp, ndrn, lfd, prg, rgbn, hph, pnf, cmf, drf, mfd, nfd, mqfp;
		public double gbg;
		public string mmpn, pdh;
		public ComboItem fmf = new ComboItem(), hrf = new ComboItem();
		public List<string> nmpn = new List<string>();
		public ScreenKind frgm;
		public Visibility hrrn;
		public SelectionMode nlbn;
		public ModeKind bnfn;
		public ActiveSide rlln;
		public OrderKind dbhp;
		public Choice mccp, dbhm;

		/// <summary>
		/// Whether the screen may show a control: a control it has, whose key is not restricted.
		/// </summary>
		public bool IsAllowed(ListItem item)
		{
			return item != null && (item.Key == null || !Restricted.Contains(item.Key));
		}

		public bool CanShow(ListItem item)
		{
			return IsAllowed(item);
		}

		public bool hrfp(ListItem item)
		{
			return IsAllowed(item);
		}

		/// <summary>
		/// Whether a control is enabled: the screen is, and it may show the control.
		/// </summary>
		public bool hpbp(ListItem item)
		{
			return IsEnabled && IsAllowed(item);
		}

		/// <summary>
		/// Applies a record's action: its enabled state flips.
		/// </summary>
		public void fqgm(ListItem item)
		{
			item.cgbp = !item.cgbp;
		}

		/// <summary>
		/// Sets a control's enabled state; a control the screen lacks is skipped.
		/// </summary>
		public void cgcn(ListItem item, bool enabled)
		{
			if (item != null)
			{
				item.cgbp = enabled;
			}
		}

		public LabelItem GetLabel(LabelKind kind, string key = null)
		{
			return Find<LabelItem>(item => item.Kind == kind, key);
		}

		public NumericItem GetNumeric(ControlKind kind, string key = null)
		{
			return Find<NumericItem>(item => item.nbpp == kind, key);
		}

		public ComboItem GetCombo(ControlKind kind, string key = null)
		{
			return Find<ComboItem>(item => item.nbpp == kind, key);
		}

		public ActionItem GetAction(ControlKind kind, string key = null)
		{
			return Find<ActionItem>(item => item.nbpp == kind, key);
		}

		/// <summary>
		/// The plain row of a kind: the row that holds a field, a list or an action of that kind.
		/// </summary>
		public ListItem GetItem(ControlKind kind, string key = null)
		{
			return Find<ListItem>(item => item.nbpp == kind && !(item is NumericValue || item is ComboItem
				|| item is ActionItem || item is LabelItem), key);
		}

		// The container tree of generated rows (the results screen's design view), by key.
		private readonly Dictionary<string, List<nqbn>> trees = new Dictionary<string, List<nqbn>>();
		private readonly Dictionary<string, List<ListItem>> lines = new Dictionary<string, List<ListItem>>();

		/// <summary>
		/// Adds a rank subtree under a key.
		/// </summary>
		public void rbl(string key, nqbn tree)
		{
			Get(trees, key).Add(tree);
		}

		/// <summary>
		/// Adds a crew subtree under a key.
		/// </summary>
		public void ggrn(nqbn tree, string key)
		{
			Get(trees, key).Add(tree);
		}

		/// <summary>
		/// The rank rows under a key: the rows at the heads of its subtrees.
		/// </summary>
		public List<ListItem> gddp(string key)
		{
			return Get(trees, key).Select(tree => tree.hqdm).Where(item => item.Kind == LabelKind.rankView).ToList();
		}

		/// <summary>
		/// Takes the rank subtrees of a key away.
		/// </summary>
		public void fpfn(string key)
		{
			trees.Remove(key);
		}

		/// <summary>
		/// Adds a competitor line under a key.
		/// </summary>
		public void ddl(string key, ListItem item)
		{
			Get(lines, key).Add(item);
		}

		public List<ListItem> ppdp(string key)
		{
			return Get(lines, key);
		}

		/// <summary>
		/// Takes the competitor lines of a key away.
		/// </summary>
		public void nbhn(string key)
		{
			lines.Remove(key);
		}

		private static List<T> Get<T>(Dictionary<string, List<T>> map, string key)
		{
			List<T> list;
			if (!map.TryGetValue(key, out list))
			{
				map[key] = list = new List<T>();
			}
			return list;
		}

		private T Find<T>(System.Func<T, bool> match, string key) where T : ListItem
		{
			return ldpp.Items.OfType<T>().FirstOrDefault(item => match(item) && (key == null || item.Key == key));
		}

		// TestCaseBase: the test host: the activity the in-app tests build their widgets with, and the root frame they add them to.
		public Android.App.Activity Activity;
		public ContainerFrame Root;

		// RenderBenchmark, SearchTest: the device and resource cache a renderer is given, and a render of the test
		// host: its root frame, made in its activity where it has none, is laid out over the bounds.
		public object GraphicsDevice;
		public ResourceCache ResourceCache;

		public System.Threading.Tasks.Task RenderAsync(Bounds bounds, RenderMode mode, RenderTarget target, StateBlock state)
		{
			if (Root == null)
				Root = new ContainerFrame(Activity);
			Root.SetBounds(bounds.Location.X, bounds.Location.Y, bounds.Size.Width, bounds.Size.Height);
			return System.Threading.Tasks.Task.CompletedTask;
		}
	}
}
