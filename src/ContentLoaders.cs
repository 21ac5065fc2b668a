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
		/// Shows every control whatever its toggle (the screens' design view); nothing is published then, and no
		/// corner tile is attached (TrackBinder, 001).
		/// </summary>
		public static bool ShowAll;
		public static bool ShowAllFields { get { return ShowAll; } set { ShowAll = value; } }
		public static bool ShowAllSections { get { return ShowAll; } set { ShowAll = value; } }
		public static bool bfbp { get { return ShowAll; } set { ShowAll = value; } }
		public static bool IsAdvanced;
		public static bool IsReadOnly;
		public static bool IsOffline;
		public static bool hmcp;
		public static bool gpbp { get { return pfhm.gpbp; } set { pfhm.gpbp = value; } }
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
			public static bool cdnn, pdnn, hdnn, mdnn, dfnn, pqmn, dmlp, dmdm, qcnn, crnn, ncnn, grbp, gpbp;
			public static int qbc, nrc, bcf, ngg;
		}

		public static class hfqm
		{
			public static bool prgn, ddg, cqfm, rdg;
			// ScreenBase: a scene screen shows its heads-up display briefly on each refresh (ldmn, on), and is not moved
			// clear of an anchor (bqgn).
			public static bool ldmn = true, bqgn;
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

		// 001 widgets:
		public static System.IO.SeekOrigin ToSeekOrigin(StreamOrigin origin)
		{
			return origin == StreamOrigin.Begin ? System.IO.SeekOrigin.Begin : origin == StreamOrigin.End ? System.IO.SeekOrigin.End : System.IO.SeekOrigin.Current;
		}

		/// <summary>
		/// Turns documents into pages for the browser.
		/// </summary>
		public static ComManager ComManager = new ComManager();

		/// <summary>
		/// The tiles' sides, and the units of their corner radius and stroke width.
		/// </summary>
		public static double LargeTileSize = 96;
		public static double MediumTileSize = 72;
		public static double SmallTileSize = 48;
		public static double CornerUnit = 8;
		public static double StrokeUnit = 2;

		/// <summary>
		/// The effects a tile is drawn with when pressed (its fill) and released (its stroke).
		/// </summary>
		public static Effect DefaultPressEffect = new Effect { Fill = new PointSpec { Color = new Brush2(64, 64, 64) }, Weight = 1 };
		public static Effect DefaultReleaseEffect = new Effect { Fill = new PointSpec { Color = new Brush2(128, 128, 128) }, Weight = 1 };

		/// <summary>
		/// An effect's weight in pixels of this screen (one to one here).
		/// </summary>
		public static double Scale(double weight)
		{
			return weight;
		}

		/// <summary>
		/// The colour lightened toward white by a tenth for each level (0 keeps it; 10 and more is white).
		/// </summary>
		public static Brush2 Tint(Brush2 color, int level)
		{
			double t = System.Math.Max(0, System.Math.Min(10, level)) / 10.0;
			return new Brush2((int)(color.r + (255 - color.r) * t), (int)(color.g + (255 - color.g) * t), (int)(color.b + (255 - color.b) * t));
		}

		/// <summary>
		/// The icon file of a name (its badge, marker or rank), inside Icons/.
		/// </summary>
		public static string IconPath(string name)
		{
			return name + ".png";
		}

		public static string RankIconPath(ItemState rank)
		{
			return IconPath(rank.ToString());
		}

		public static Localizer Localizer = new Localizer();
		public static WidgetSettings Settings = new WidgetSettings();
		public static Theme Theme { get { return Defaults.Instance; } }
		public static bool IsDarkTheme;
		/// <summary>
		/// The two colours of a highlight: the primary and the secondary one.
		/// </summary>
		public static System.Collections.Generic.List<Brush2> HighlightColors = new System.Collections.Generic.List<Brush2> { new Brush2(255, 200, 0), new Brush2(0, 200, 255) };

		/// <summary>
		/// The grid unit of the layout (the model's), and the side of the location marker.
		/// </summary>
		public static int UnitSize { get { return SessionState.UnitSize; } }
		public static double MarkerSize = 48;
		public static int bcf = 40;
		public static Theme qrc = new Theme(DisplayFormat.SD_640_480, false);

		/// <summary>
		/// What the screen shows its menus and overlays on (a ChartContext).
		/// </summary>
		public static ChartContext Context = new ChartContext();

		/// <summary>
		/// A colour by its name (a NamedColor) or as #RRGGBB; an unknown name is black.
		/// </summary>
		public static Brush2 ParseColor(string name)
		{
			NamedColor named;
			if (name != null && name.StartsWith("#") && name.Length == 7)
			{
				int value = System.Convert.ToInt32(name.Substring(1), 16);
				return new Brush2(value >> 16 & 0xFF, value >> 8 & 0xFF, value & 0xFF);
			}
			return System.Enum.TryParse(name, true, out named) ? ColorConverter.GetColor(named) : new Brush2(0, 0, 0);
		}
		public static double LogoSize = 128;

		/// <summary>
		/// The rows of the lists: their height, and the effects of their current (left) and pending (right) state.
		/// </summary>
		public static double RowHeight = 48;
		public static double DefaultItemHeight = 48;
		public static Effect DefaultEffect = new Effect { Fill = new PointSpec { Color = new Brush2(48, 48, 48) }, Weight = 1 };
		public static Effect DefaultPendingEffect = new Effect { Fill = new PointSpec { Color = new Brush2(96, 64, 0) }, Weight = 1 };
		public static Effect DefaultLeftStyle = DefaultEffect;
		public static Effect DefaultRightStyle = DefaultPendingEffect;
		/// <summary>
		/// The effects that a chart's background takes its fill (fmf) and its border (hrf) from.
		/// </summary>
		public static Effect fmf = DefaultPressEffect;
		public static Effect hrf = DefaultReleaseEffect;

		/// <summary>
		/// A colour as it is, at level 0.
		/// </summary>
		public static Brush2 Tint(Brush2 color)
		{
			return Tint(color, 0);
		}

		/// <summary>
		/// The lengths of a slider's track (ghbn, and ddbn for a time) and the colour of its start bar (ffpn).
		/// </summary>
		public static double ghbn = 200;
		public static double ddbn = 240;
		public static Brush2 ffpn = new Brush2(0, 120, 215);

		/// <summary>
		/// The icon marker of a slider's kind: the marker of the same name, or qhdp (none).
		/// </summary>
		public static FormatSpec bfnp(FlipMode mode)
		{
			FormatSpec format;
			return System.Enum.TryParse(mode.ToString(), out format) ? format : FormatSpec.qhdp;
		}

		/// <summary>
		/// The handles of a frame: their side, picture (by position) and the position a handle's name gives.
		/// </summary>
		public static double HandleSize = 24;

		public static string GetHandleImage(HandlePosition position)
		{
			return IconPath(position.ToString());
		}

		public static HandlePosition ParseHandlePosition(string name)
		{
			return (HandlePosition)System.Enum.Parse(typeof(HandlePosition), name);
		}

		/// <summary>
		/// The live panel's sources and effects, and the ranges of its sliders.
		/// </summary>
		public static bool IsConnected = true;
		public static SourceList Sources = new SourceList();
		public static Effect FirstEffect = new Effect { Setup = new SetupInfo() };
		public static Effect SecondEffect = new Effect { Setup = new SetupInfo() };
		public static double AmountMinimum = 0;
		public static double AmountMaximum = 128;
		public static double DefaultLevel = 1;

		/// <summary>
		/// The thickness of a toolbar pane, its background by its element, and its bounds on a screen of a size:
		/// a pane along the top (horizontal) or the left side (vertical), a third of the screen long unless
		/// it may take all of it (full).
		/// </summary>
		public static double PanelThickness = 48;

		public static NamedColor GetBackground(ElementSource model)
		{
			return model.HasBackground ? NamedColor.Overlay : NamedColor.Transparent;
		}

		public static Bounds ComputeBounds(Size size, TimeInForce kind, bool full)
		{
			bool horizontal = size.Width >= size.Height;
			double length = (horizontal ? size.Width : size.Height) / (full ? 1 : 3);
			return horizontal ? new Bounds(0, 0, length, PanelThickness) : new Bounds(0, 0, PanelThickness, length);
		}

		/// <summary>
		/// The thickness of an axis pane, and the effect its display area fades with.
		/// </summary>
		public static double Thickness = 48;
		public static Effect FadeEffect = new Effect { Fill = new PointSpec { Color = new Brush2(128, 128, 128) }, Weight = 1, Opacity = 0.5 };

		/// <summary>
		/// The corner tiles: the same theme flag as the help page's (gpbp, above), whether a tile shows its
		/// picture without a background (dmdm), and a tile's background: its style's colour (yellow, else the theme's).
		/// </summary>
		public static bool dmdm;

		public static Brush2 flnp(ResourceSource source)
		{
			return source.dgrp == DisplayStyle.Yellow ? ColorConverter.GetColor(NamedColor.Yellow) : gpbp ? qrc.mpqm : qrc.lpqm;
		}
		/// <summary>
		/// The height of the page panel's toolbar, above its lists.
		/// </summary>
		public static double HeaderHeight = 48;

		// GridTest: the source of a corner tile of an area of the given size (the tile places itself in its corner).
		public static ResourceSource CreateHandleSource(Size size, HandlePosition corner, bool background, ElementStyle style, DisplayStyle display, string label, Theme theme)
		{
			return new ResourceSource { rrh = new Bounds(0, 0, size.Width, size.Height), rphn = corner, gdbp = background, frgm = style, dgrp = display, Caption = label };
		}

		// ChartOrderManager: the menu's settings: whether nobody signed in (a guest's menu), compact badges, the cell
		// of its tiles (a small tile's side) and the range of the cell size, the rate and offset, the border style
		// and whether it is on, the info strip, the player's area and mark, the rules of the select menus, the scenes
		// of the switch menus, whether the keyboard is open, and the menu level shown last.
		public static bool IsGuest = true;
		public static bool IsCompact;
		public static int CellSize { get { return (int)SmallTileSize; } set { SmallTileSize = value; } }
		public static double SizeMinimum = 32;
		public static double SizeMaximum = 96;
		public static double Rate = 1;
		public static double Offset;
		public static string BorderStyle = "";
		public static bool BorderActive;
		public static string MenuLevel;
		public static System.Collections.Generic.Dictionary<string, SceneDescription> Scenes = new System.Collections.Generic.Dictionary<string, SceneDescription>();

		public static class Info
		{
			public static bool IsOn;
		}

		public static class Player
		{
			public static OrderKind AreaKind, MarkKind;
			public static bool IsRecording;
		}

		public static class Rules
		{
			public static System.Collections.Generic.List<ConditionRule> Conditions = new System.Collections.Generic.List<ConditionRule>();
		}

		public static class Keyboard
		{
			public static bool IsOpen;
		}

		public static OrderKind ToKind(string name)
		{
			OrderKind kind;
			return System.Enum.TryParse(name, out kind) ? kind : OrderKind.None;
		}

		/// <summary>
		/// The scene of a menu level, made on first use.
		/// </summary>
		public static SceneDescription GetScene(string key)
		{
			SceneDescription scene;
			if (!Scenes.TryGetValue(key, out scene))
			{
				Scenes[key] = scene = new SceneDescription();
			}
			return scene;
		}

		// ScreenBase: a double tap on a scene's board is not handed on (mpcm); the board's other picture (dmh).
		public static bool mpcm;

		public static string dmh()
		{
			return GetDefaultIcon();
		}

		// SearchTest: whether the renderers cache their resources.
		public static bool CacheEnabled = true;

		// ScheduleView: the style of a timeline's row, and the loader of a page's children.

		/// <summary>
		/// The style of a timeline's track: the pending effect for the timeline being edited, else the default
		/// one; a timeline of another media kind than the one shown is drawn at half the opacity.
		/// </summary>
		public static Effect GetRowStyle(ScheduleModel model, TimelineModel timeline, string displayMode)
		{
			Effect style = (timeline == model.ActiveTimeline ? DefaultPendingEffect : DefaultEffect).Clone();
			if (!(timeline is PageModel) && timeline.Kind != ViewUtils.GetMediaKind(displayMode))
				style.Opacity /= 2;
			return style;
		}

		public static class Loader
		{
			/// <summary>
			/// Lists a page's folder (the store's root joined with the page's Data) into its children at the
			/// level, by name: a folder becomes a page of the Loading kind (when folders are listed), loaded in
			/// turn while the level is under maxLevel; a file a timeline of its media kind, when the filter, if
			/// any, takes its path. Each child's path is its page's and the page's key. The page is loaded then.
			/// </summary>
			public static async System.Threading.Tasks.Task LoadChildrenAsync(StorageBase request, PageModel page, System.Collections.Generic.List<TimelineModel> children, int level, int maxLevel, System.Predicate<string> filter, bool folders, System.Threading.CancellationToken token)
			{
				string data = page.Id.Data as string ?? "";
				var folder = new System.IO.DirectoryInfo(System.IO.Path.Combine(request.RootPath, data));
				System.IO.FileSystemInfo[] entries = await System.Threading.Tasks.Task.Run(() => folder.GetFileSystemInfos(), token);
				System.Array.Sort(entries, (a, b) => string.CompareOrdinal(a.Name, b.Name));
				foreach (System.IO.FileSystemInfo entry in entries)
				{
					TimelineModel child;
					if (entry is System.IO.DirectoryInfo && folders)
						child = new PageModel { Id = new ResponseEntry(page.Id.Kind, false, System.IO.Path.Combine(data, entry.Name), page.Id.Time), Kind = MediaKind.Loading };
					else if (entry is System.IO.FileInfo && (filter == null || filter(entry.FullName)))
						child = new TimelineModel { Kind = ViewUtils.GetMediaKind(entry.Extension) };
					else
						continue;
					child.Key = entry.FullName;
					child.Level = level;
					child.Parent = page;
					child.Path = new System.Collections.Generic.List<string>(page.Path) { page.Key };
					children.Add(child);
					if (child is PageModel && level < maxLevel)
						await LoadChildrenAsync(request, (PageModel)child, child.Children, level + 1, maxLevel, filter, folders, token);
				}
				page.IsLoaded = true;
			}
		}

		// ExportTest: the margin a region is inset by in its canvas; a sample text of some lines; the source of a tile
		// of an edge, centred in an area (ChartSeriesView.ApplyPlacement moves it to its corner); the sample chart, the
		// size of the display format SD_640_480, with a tile in each corner; a scene of a kind; the default entry of
		// the scene catalogue; the style of a page's row (GetRowStyle); an element along the top or left of an area (as ComputeBounds
		// places a pane), of a thickness; a geometry's content, its display area's picture; and bounds.
		public static double Margin = 10;

		public static string TextSample(int lines)
		{
			return string.Join(System.Environment.NewLine, System.Linq.Enumerable.Range(1, lines));
		}

		public static ResourceSource CreateResource(Size size, HandlePosition position, bool background, ElementStyle style, DisplayStyle display, string label, int edge)
		{
			ResourceSource source = CreateHandleSource(size, position, background, style, display, label, qrc);
			source.rrh = new Bounds((size.Width - edge) / 2, (size.Height - edge) / 2, edge, edge);
			return source;
		}

		public static Geometry SampleChart = new Geometry
		{
			Model = new ItemModel { Region = new Bounds(0, 0, 640, 480) },
			Resources =
			{
				CreateHandleSource(new Size(640, 480), HandlePosition.TopLeft, true, ElementStyle.None, DisplayStyle.Default, null, qrc),
				CreateHandleSource(new Size(640, 480), HandlePosition.TopRight, true, ElementStyle.None, DisplayStyle.Default, null, qrc),
				CreateHandleSource(new Size(640, 480), HandlePosition.BottomLeft, true, ElementStyle.None, DisplayStyle.Default, null, qrc),
				CreateHandleSource(new Size(640, 480), HandlePosition.BottomRight, true, ElementStyle.None, DisplayStyle.Default, null, qrc),
			},
		};

		public static SceneDescription CreateScene(EffectKind kind)
		{
			return new SceneDescription(kind);
		}

		public static class Catalog
		{
			public static class Default
			{
				public static string Uid = System.Guid.Empty.ToString();
				public static int Number;
			}
		}

		public static Effect CreatePage(ScheduleModel schedule, PageModel page, EffectKind kind)
		{
			return GetRowStyle(schedule, page, "");
		}

		public static ElementSource CreateElement(Size size, TimeInForce kind, bool full, double thickness)
		{
			Bounds bounds = ComputeBounds(size, kind, full);
			if (size.Width >= size.Height)
				bounds.Size.Height = thickness;
			else
				bounds.Size.Width = thickness;
			return new ElementSource { Kind = kind, Bounds = bounds };
		}

		public static string CreateContent(Size size, int value)
		{
			return GetDefaultIcon();
		}

		public static Bounds CreateBounds(double x, double y, double width, double height)
		{
			return new Bounds(x, y, width, height);
		}

		// ChartTest: the sources of a line, an image, a text and a path filling an area.
		public static Brush CreateLine(Size size)
		{
			return new Brush { Bounds = new Bounds(0, 0, size.Width, size.Height) };
		}

		public static ImageSource CreateImage(Size size)
		{
			return new ImageSource { Bounds = new Bounds(0, 0, size.Width, size.Height) };
		}

		public static TextSource2 CreateText(Size size)
		{
			return new TextSource2 { Bounds = new Bounds(0, 0, size.Width, size.Height) };
		}

		public static PathSource CreatePath(Size size)
		{
			return new PathSource { Bounds = new Bounds(0, 0, size.Width, size.Height) };
		}
	}
}
