using System;
using System.Collections.Generic;
using System.Globalization;

namespace DalraVel
{
	/// <summary>
	/// The model's session (part 003): sizes, the host's capabilities, the current view, the
	/// storage and path context, the text table of the language setting, ids and names, the layout
	/// rules of frames and the element factory. Start sets it up when the app starts.
	/// </summary>
	public static class SessionState
	{
		/// <summary>
		/// The grid unit of the layout, in pixels.
		/// </summary>
		public static int UnitSize = 40;
		public static double DefaultHeight = 640;
		public static bool IsActive;
		public static bool IsBusy;
		public static DateTime MinDate = DateTime.MinValue;
		/// <summary>
		/// The folder of the page files, under the storage root when it is relative.
		/// </summary>
		public static string LastPath = "";
		public static HostSettings Host = new HostSettings();
		public static FileStorage Context = new FileStorage(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
		public static SettingsData CurrentView;

		/// <summary>
		/// The language setting, and the text table chosen by it.
		/// </summary>
		public static Command Language = Command.Option4;
		public static ITextTransformer Texts;

		public const string PrimaryLabel = "primary";
		public const string SecondaryLabel = "secondary";
		public const string TertiaryLabel = "tertiary";

		public static double TripleUnit { get { return UnitSize * 3; } }
		/// <summary>
		/// Three and a third units, the least size of a subtitle frame.
		/// </summary>
		public static double TripleThird { get { return UnitSize * 10 / 3.0; } }

		/// <summary>
		/// Sets the session going: a current view with the palette of the primary preset, and the
		/// text table of the language setting on the storage.
		/// </summary>
		public static void Start()
		{
			CurrentView = new SettingsData();
			new ThemeProfile(Tier.Option1, false).ApplyPalette();
			Texts = CreateTextTable(Language, Context);
		}

		/// <summary>
		/// The text table of a language: the tables are numbered by Command, and any other value gives
		/// the table of Option4.
		/// </summary>
		public static ITextTransformer CreateTextTable(Command language, IStorageClient storage)
		{
			switch (language)
			{
				case Command.Option1: return new LocalizedTextProvider3(storage);
				case Command.Option2: return new LocalizedStrings(storage);
				case Command.Option3: return new LocalizedTextProvider2(storage);
				case Command.Option5: return new LocalizedStrings2(storage);
				case Command.Option6: return new LocalizedTexts(storage);
				case Command.Option7: return new StringResources(storage);
				case Command.Option8: return new LocalizedLabelProvider(storage);
				case Command.Option9: return new ItalianStrings(storage);
				case Command.Option10: return new LocalizedTextProvider(storage);
				case Command.Option11: return new LocalizedLabels(storage);
				case Command.Option12: return new LocalizedTextProvider4(storage);
				case Command.Option13: return new LocalizedText(storage);
				case Command.Option14: return new LocalizedTextProvider5(storage);
				default: return new ResourceStrings(storage);
			}
		}

		/// <summary>
		/// The element factory: the element class of each FieldKind, or null for Default.
		/// </summary>
		public static Presentation CreateElement(FieldKind kind)
		{
			switch (kind)
			{
				case FieldKind.Code1:
				case FieldKind.Code2: return new Shape(kind);
				case FieldKind.Code3: return new ScaleRule();
				case FieldKind.Code4: return new Actuator();
				case FieldKind.Code5: return new Controller();
				case FieldKind.Code6: return new ProfileSettings();
				case FieldKind.Code7: return new TargetRecord();
				case FieldKind.Code8: return new TertiaryController();
				case FieldKind.Code9: return new BlankShape();
				case FieldKind.Code10: return new MonitorController();
				case FieldKind.Code11: return new DefaultRecord();
				case FieldKind.Code12: return new PayloadRecord();
				case FieldKind.Code13: return new SecondaryController();
				case FieldKind.Code14: return new RuleSet();
				case FieldKind.Code15: return new EmptyRecord();
				default: return null;
			}
		}

		private static readonly Dictionary<string, FileKind> mediaKinds = new Dictionary<string, FileKind>(StringComparer.OrdinalIgnoreCase)
		{
			{ ".zip", FileKind.Archive }, { ".rar", FileKind.Archive }, { ".7z", FileKind.Archive },
			{ ".bin", FileKind.Binary }, { ".dat", FileKind.Binary },
			{ ".mp4", FileKind.Video }, { ".mkv", FileKind.Video }, { ".avi", FileKind.Video }, { ".mov", FileKind.Video },
			{ ".pdf", FileKind.Document }, { ".txt", FileKind.Document }, { ".html", FileKind.Document },
		};

		/// <summary>
		/// The kind of a file from its extension (with the dot); an unknown extension gives Default.
		/// </summary>
		public static FileKind MediaKindFromExtension(string extension)
		{
			FileKind kind;
			return extension != null && mediaKinds.TryGetValue(extension, out kind) ? kind : FileKind.Default;
		}

		/// <summary>
		/// The element that presents a kind of file: Code1 to Code5; a folder gives Default.
		/// </summary>
		public static FieldKind MapMediaToElement(FileKind kind)
		{
			switch (kind)
			{
				case FileKind.Archive: return FieldKind.Code1;
				case FileKind.Binary: return FieldKind.Code2;
				case FileKind.Video: return FieldKind.Code3;
				case FileKind.Document: return FieldKind.Code4;
				case FileKind.Default: return FieldKind.Code5;
				default: return FieldKind.Default;
			}
		}

		public static string NewId()
		{
			return Guid.NewGuid().ToString("N");
		}

		public static DateTime ParseIsoDate(string text)
		{
			return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}

		public static string PngFileName(string name)
		{
			return name + ".png";
		}

		public static string BuildPageFileName(Command page)
		{
			return page + ".txt";
		}

		public static LayoutFrame MakeFrame(double left, double top, double width, double height)
		{
			return new LayoutFrame(left, top, width, height);
		}

		/// <summary>
		/// A one-unit cell in the corner of size that its mode anchors it to (see SyncKind).
		/// </summary>
		public static LayoutFrame HandleFrame(Coordinates size, SyncKind mode)
		{
			double left = mode == SyncKind.Running || mode == SyncKind.Failure ? size.X - UnitSize : 0;
			double top = mode == SyncKind.Success || mode == SyncKind.Failure ? size.Y - UnitSize : 0;
			return MakeFrame(left, top, UnitSize, UnitSize);
		}

		public static LayoutFrame ComputeBounds(Coordinates size, LayoutFrame descriptor)
		{
			return ComputeBoundsWithInset(size, descriptor, false);
		}

		/// <summary>
		/// The bounds of a child whose descriptor gives its frame in fractions of size; with inset,
		/// the fractions are taken of the area one unit in from each edge.
		/// </summary>
		public static LayoutFrame ComputeBoundsWithInset(Coordinates size, LayoutFrame descriptor, bool inset)
		{
			double margin = inset ? UnitSize : 0;
			double width = size.X - 2 * margin;
			double height = size.Y - 2 * margin;
			return MakeFrame(margin + descriptor.Position.Width * width, margin + descriptor.Position.Height * height,
				descriptor.Size.X * width, descriptor.Size.Y * height);
		}

		/// <summary>
		/// The backdrop of a docked panel: a bar one unit high beside its one-unit handle, at most
		/// four units long and no longer than the element; the panel's page is kept in its Tag.
		/// </summary>
		public static BaseNode MakeBackdrop(Coordinates size, int page)
		{
			LayoutFrame frame = MakeFrame(UnitSize, 0, Math.Min(UnitSize * 4, size.X), UnitSize);
			frame.Tag = page.ToString();
			return new BaseNode { Reference = frame };
		}
	}
}
