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
		public static WidgetSettings pfhm = new WidgetSettings();
		public static WidgetSettings rfhm = new WidgetSettings();
		public static Theme qrc = new Theme(DisplayFormat.SD_640_480, false);

		/// <summary>
		/// What the screen shows its menus and overlays on (a ChartContext).
		/// </summary>
		public static object Context = new ChartContext();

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
		/// The corner tiles: the same theme flag as the help page's (gpbp), whether a tile shows its picture
		/// without a background (dmdm), and a tile's background: its style's colour (yellow, else the theme's).
		/// </summary>
		public static bool gpbp { get { return pfhm.gpbp; } }
		public static bool dmdm;

		public static Brush2 flnp(ResourceSource source)
		{
			return source.dgrp == DisplayStyle.Yellow ? ColorConverter.GetColor(NamedColor.Yellow) : gpbp ? qrc.mpqm : qrc.lpqm;
		}
		/// <summary>
		/// Whether the corner tiles are kept off the screen.
		/// </summary>
		public static bool bfbp;
		/// <summary>
		/// The height of the page panel's toolbar, above its lists.
		/// </summary>
		public static double HeaderHeight = 48;
	}
}
