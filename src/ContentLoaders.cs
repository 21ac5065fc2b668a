namespace DalraVel
{
	/// <summary>
	/// The app's static hub of settings, texts, icons and durations.
	/// </summary>
	public static class ContentLoaders
	{
		/// <summary>
		/// Whether the loaders run; with them stopped or with no text table loaded (Count 0), nothing
		/// counts as active and no widget animates.
		/// </summary>
		public static bool IsActive = true;

		/// <summary>
		/// The number of text tables loaded: the one that Strings gives.
		/// </summary>
		public static int Count
		{
			get { return Strings == null ? 0 : 1; }
		}

		/// <summary>
		/// The text table that the app looks its texts up in: the model's, chosen by the language
		/// setting when the session starts.
		/// </summary>
		public static ITextTransformer Strings
		{
			get { return SessionState.Texts; }
		}

		/// <summary>
		/// The length of a widget animation (Android's default).
		/// </summary>
		public static double DurationMs = 300;

		/// <summary>
		/// The side of an image cell that is given no size.
		/// </summary>
		public static double DefaultSize = 48;

		/// <summary>
		/// The folder of the icon theme inside Icons/, with its trailing slash; empty for the plain icons.
		/// </summary>
		public static string IconTheme = "";

		/// <summary>
		/// The icon shown for a file that gives no picture: the file icon of the file rows.
		/// </summary>
		public static string GetDefaultIcon()
		{
			return "dcdn.png";
		}

		// 002: the screens' settings (AppSettings is this class): display flags, the main menu's workspace,
		// preferences and groups, the registered screen hosts, and the option flags of the options panel.

		/// <summary>
		/// Shows every control whatever its toggle (the screens' design view); nothing is published then.
		/// </summary>
		public static bool ShowAll;
		public static bool ShowAllFields { get { return ShowAll; } set { ShowAll = value; } }
		public static bool ShowAllSections { get { return ShowAll; } set { ShowAll = value; } }
		public static bool bfbp { get { return ShowAll; } set { ShowAll = value; } }
		public static bool IsAdvanced;
		public static bool IsReadOnly;
		public static bool IsOffline;
		public static bool hmcp;
		public static bool gpbp;
		public static int hqmn;
		/// <summary>
		/// The position marker that the session applied last.
		/// </summary>
		public static ItemKind brc;

		public static WorkspaceState Workspace = new WorkspaceState();
		public static GroupState GroupState = new GroupState();

		/// <summary>
		/// The screen hosts, as their services registered them.
		/// </summary>
		public static System.Collections.Generic.List<LayoutHost> Hosts = new System.Collections.Generic.List<LayoutHost>();
		public static HostContext RootHost = new HostContext();

		/// <summary>
		/// The group formats of the list screen's values, by group id.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, string> Formats = new System.Collections.Generic.Dictionary<int, string>();

		/// <summary>
		/// The control kind of the entries that follow an entry of a label kind (a document's
		/// dependents).
		/// </summary>
		public static System.Collections.Generic.Dictionary<LabelKind, ControlKind> Dependents = new System.Collections.Generic.Dictionary<LabelKind, ControlKind>();

		public static class Features
		{
			public static bool HasOptionalEntries, HasRepeat, HasFrame;
		}

		public static class Options
		{
			public static bool IsMuted, ShowFlags;
		}

		public static class Preferences
		{
			public static System.Collections.Generic.List<ItemRecord> ItemOrder = new System.Collections.Generic.List<ItemRecord>();
			public static bool IsConnected;
			public static ItemKind ActiveFilter, Mode;
		}

		public static class rfhm
		{
			public static bool hdgm, fdgm, mqmm, mbh, qhqn, bqrp, nrmp, fqmn, gqmn;
			public static ItemKind qcgm, ghqn, mprp;
			public static System.Collections.Generic.List<ItemRecord> flqm = new System.Collections.Generic.List<ItemRecord>();

			/// <summary>
			/// Opens or closes the search screen.
			/// </summary>
			public static void gngm()
			{
				gqmn = !gqmn;
			}

			/// <summary>
			/// The options panel shows while its options block is on.
			/// </summary>
			public static double mfdp()
			{
				return fqmn ? 1 : 0;
			}
		}

		public static class pfhm
		{
			public static bool cdnn, pdnn, hdnn, mdnn, dfnn, pqmn, dmlp, dmdm, qcnn, crnn, ncnn, grbp;
			public static int qbc, nrc, bcf, ngg;
		}

		public static class hfqm
		{
			public static bool prgn, ddg, cqfm, rdg;
		}

		public static class mpbn
		{
			public static bool lfl;
		}

		public static class lrnm
		{
			public static class rfl
			{
				public static bool plbp;
			}
		}

		public static class pdhm
		{
			public static System.Collections.Generic.List<ItemRecord> rhdm = new System.Collections.Generic.List<ItemRecord>();
		}

		public static class nrqm
		{
			/// <summary>
			/// A tree entry matches a name that its own name starts with, whatever the case.
			/// </summary>
			public static System.Threading.Tasks.Task<bool> mnfn(global::ListItem item, string name)
			{
				return System.Threading.Tasks.Task.FromResult(item.qcmn.StartsWith(name, System.StringComparison.OrdinalIgnoreCase));
			}
		}

		/// <summary>
		/// The state of the registered screen host of a key; null when none has it.
		/// </summary>
		public static HostContext FindHost(string key)
		{
			LayoutHost host = Hosts.Find(h => h.Key == key);
			return host == null ? null : host.lmmn;
		}

		public static ItemKind ToItemKind(string key)
		{
			ItemKind kind;
			return System.Enum.TryParse(key, out kind) ? kind : ItemKind.None;
		}

		/// <summary>
		/// The period a menu entry waits for: Period1 to Period19 give 1 to 19, the navigation steps
		/// NTR to NA15h1 their place from 1; anything else 0.
		/// </summary>
		public static int GetWaitTime(ItemKind kind)
		{
			if (kind >= ItemKind.Period1 && kind <= ItemKind.Period19)
			{
				return kind - ItemKind.Period1 + 1;
			}
			if (kind >= ItemKind.NTR && kind <= ItemKind.NA15h1)
			{
				return kind - ItemKind.NTR + 1;
			}
			return 0;
		}

		/// <summary>
		/// The preset (or position) that a menu entry applies is the entry's own kind.
		/// </summary>
		public static ItemKind GetPreset(ItemKind kind)
		{
			return kind;
		}

		public static ItemKind gfnp(ItemKind kind)
		{
			return GetPreset(kind);
		}

		public static ItemKind pbnp(ItemKind position)
		{
			return position;
		}

		public static int ParseGroupId(string key)
		{
			int id;
			return int.TryParse(key, out id) ? id : -1;
		}

		public static string GetFormat(int groupId)
		{
			string format;
			return Formats.TryGetValue(groupId, out format) ? format : "#0.00";
		}

		/// <summary>
		/// The key under which the session keeps the work of a screen.
		/// </summary>
		public static string ndnp(ScreenKind screen)
		{
			return screen.ToString();
		}

		public static ControlKind? lqmp(LabelKind kind)
		{
			ControlKind rank;
			return Dependents.TryGetValue(kind, out rank) ? rank : (ControlKind?)null;
		}
	}
}
