/*
 * Holds one fixed color palette per step kind and hands them out by key. A static constructor
 * fills a dictionary once, on first use of the class, with six palettes built from six-digit hex
 * codes, and GetScheme then looks one up. Each palette is a plain bag of 24 public RgbColor fields
 * with no behavior of its own. Callers get the shared palette instance itself, not a copy, so any
 * change made to it or to its colors is seen by every later caller.
 */
using System.Collections.Generic;
using System.Linq;

namespace DalraVel
{
	public static class SchemePalettes
	{
		/// <summary>
		/// Filled once by Initialize and only read afterwards. The keys are the six StepKind values
		/// added there, and each maps to a separately built palette.
		/// </summary>
		private static Dictionary<StepKind,SchemePalette> _schemes;

		/// <summary>
		/// Runs before the first access to any static member, so GetScheme never sees a null
		/// dictionary.
		/// </summary>
		static SchemePalettes()
		{
			Initialize();
		}

		private static void Initialize()
		{
			_schemes = new Dictionary<StepKind, SchemePalette>();

			// Every RgbColor here is its own instance, even where two fields share a hex code, so
			// animating or restoring one field leaves the others untouched. In each of the six
			// palettes Ink, Text, Face and Rim get the same code.
			_schemes.Add(StepKind.First, new SchemePalette() {
				Ink = new RgbColor("3D3D29"),
				Text = new RgbColor("3D3D29"),
				Hover = new RgbColor("B5A981"),
				Pale = new RgbColor("B8B894"),
				Mist = new RgbColor("B8B894"),
				Glow = new RgbColor("B5A981"),
				Frost = new RgbColor("B5A981"),
				Deep = new RgbColor("5C5C3D"),
				Face = new RgbColor("3D3D29"),
				Rim = new RgbColor("3D3D29"),
				Darkest = new RgbColor("252519"),
				Dark = new RgbColor("313121"),
				Shadow = new RgbColor("3D3D29"),
				Dim = new RgbColor("494931"),
				Muted = new RgbColor("555539"),
				Mid = new RgbColor("626242"),
				Soft = new RgbColor("6E6E4A"),
				Light = new RgbColor("7A7A52"),
				Bright = new RgbColor("878763"),
				Lighter = new RgbColor("959575"),
				Pastel = new RgbColor("A2A286"),
				Faint = new RgbColor("AFAF97"),
				Whisper = new RgbColor("BCBCA8"),
				Lightest = new RgbColor("CACABA") } );

			_schemes.Add(StepKind.Second, new SchemePalette() {
				Ink = new RgbColor("6E22B5"),
				Text = new RgbColor("6E22B5"),
				Hover = new RgbColor("C697C7"),
				Pale = new RgbColor("CFA0E9"),
				Mist = new RgbColor("CFA0E9"),
				Glow = new RgbColor("CFA0E9"),
				Frost = new RgbColor("CFA0E9"),
				Deep = new RgbColor("811453"),
				Face = new RgbColor("6E22B5"),
				Rim = new RgbColor("6E22B5"),
				Darkest = new RgbColor("290D44"),
				Dark = new RgbColor("37115A"),
				Shadow = new RgbColor("451671"),
				Dim = new RgbColor("531A88"),
				Muted = new RgbColor("611E9E"),
				Mid = new RgbColor("6E22B5"),
				Soft = new RgbColor("7C27CB"),
				Light = new RgbColor("8A2BE2"),
				Bright = new RgbColor("9640E5"),
				Lighter = new RgbColor("A155E8"),
				Pastel = new RgbColor("AD6BEB"),
				Faint = new RgbColor("B980EE"),
				Whisper = new RgbColor("C495F0"),
				Lightest = new RgbColor("D0AAF3") } );

			_schemes.Add(StepKind.Third, new SchemePalette() {
				Ink = new RgbColor("CC6640"),
				Text = new RgbColor("CC6640"),
				Hover = new RgbColor("FF7F50"),
				Pale = new RgbColor("FFA584"),
				Mist = new RgbColor("FFBFA8"),
				Glow = new RgbColor("FFA584"),
				Frost = new RgbColor("FFA584"),
				Deep = new RgbColor("7F6E68"),
				Face = new RgbColor("CC6640"),
				Rim = new RgbColor("CC6640"),
				Darkest = new RgbColor("4C2618"),
				Dark = new RgbColor("663320"),
				Shadow = new RgbColor("804028"),
				Dim = new RgbColor("994C30"),
				Muted = new RgbColor("B25938"),
				Mid = new RgbColor("CC6640"),
				Soft = new RgbColor("E67248"),
				Light = new RgbColor("FF7F50"),
				Bright = new RgbColor("FF8C62"),
				Lighter = new RgbColor("FF9973"),
				Pastel = new RgbColor("FFA584"),
				Faint = new RgbColor("FFB296"),
				Whisper = new RgbColor("FFBFA8"),
				Lightest = new RgbColor("FFCCB9") } );

			_schemes.Add(StepKind.Fourth, new SchemePalette() {
				Ink = new RgbColor("998976"),
				Text = new RgbColor("998976"),
				Hover = new RgbColor("FFE4C4"),
				Pale = new RgbColor("F0DEC9"),
				Mist = new RgbColor("F0DEC9"),
				Glow = new RgbColor("F0DEC9"),
				Frost = new RgbColor("F0DEC9"),
				Deep = new RgbColor("C2935B"),
				Face = new RgbColor("998976"),
				Rim = new RgbColor("998976"),
				Darkest = new RgbColor("4C443B"),
				Dark = new RgbColor("665B4E"),
				Shadow = new RgbColor("807262"),
				Dim = new RgbColor("998976"),
				Muted = new RgbColor("B2A089"),
				Mid = new RgbColor("CCB69D"),
				Soft = new RgbColor("E6CDB0"),
				Light = new RgbColor("FFE4C4"),
				Bright = new RgbColor("FFE7CA"),
				Lighter = new RgbColor("FFE9D0"),
				Pastel = new RgbColor("FFECD6"),
				Faint = new RgbColor("FFEFDC"),
				Whisper = new RgbColor("FFF2E2"),
				Lightest = new RgbColor("FFF4E7")} );

			// Sixth is added before Fifth. Insertion order has no effect, because lookups go by
			// key.
			_schemes.Add( StepKind.Sixth,new SchemePalette() {
				Ink = new RgbColor("333333"),
				Text = new RgbColor("333333"),
				Hover = new RgbColor("808080"),
				Pale = new RgbColor("B2B2B2"),
				Mist = new RgbColor("B2B2B2"),
				Glow = new RgbColor("B2B2B2"),
				Frost = new RgbColor("B2B2B2"),
				Deep = new RgbColor("4F4F4F"),
				Face = new RgbColor("333333"),
				Rim = new RgbColor("333333"),
				Darkest = new RgbColor("262626"),
				Dark = new RgbColor("333333"),
				Shadow = new RgbColor("404040"),
				Dim = new RgbColor("4D4D4D"),
				Muted = new RgbColor("5A5A5A"),
				Mid = new RgbColor("666666"),
				Soft = new RgbColor("737373"),
				Light = new RgbColor("808080"),
				Bright = new RgbColor("8D8D8D"),
				Lighter = new RgbColor("999999"),
				Pastel = new RgbColor("A6A6A6"),
				Faint = new RgbColor("B3B3B3"),
				Whisper = new RgbColor("C0C0C0"),
				Lightest = new RgbColor("CCCCCC") } );

			_schemes.Add(
				StepKind.Fifth, new SchemePalette() {
					Ink = new RgbColor("5F6D7A"),
					Text = new RgbColor("5F6D7A"),
					Hover = new RgbColor("778899"),
					Pale = new RgbColor("BBC4CC"),
					Mist = new RgbColor("BBC4CC"),
					Glow = new RgbColor("BBC4CC"),
					Frost = new RgbColor("BBC4CC"),
					Deep = new RgbColor("294057"),
					Face = new RgbColor("5F6D7A"),
					Rim = new RgbColor("5F6D7A"),
					Darkest = new RgbColor("24292E"),
					Dark = new RgbColor("30363D"),
					Shadow = new RgbColor("3C444C"),
					Dim = new RgbColor("47525C"),
					Muted = new RgbColor("535F6B"),
					Mid = new RgbColor("5F6D7A"),
					Soft = new RgbColor("6B7A8A"),
					Light = new RgbColor("778899"),
					Bright = new RgbColor("8594A3"),
					Lighter = new RgbColor("92A0AD"),
					Pastel = new RgbColor("A0ACB8"),
					Faint = new RgbColor("ADB8C2"),
					Whisper = new RgbColor("BBC4CC"),
					Lightest = new RgbColor("C9CFD6") } );
			
		}
		/// <summary>
		/// Returns the stored palette itself. A StepKind with no entry makes the dictionary indexer
		/// throw KeyNotFoundException, and there is no fallback palette.
		/// </summary>
		public static SchemePalette GetScheme(StepKind kind)
		{
			return _schemes[kind];
		}
	}

	/// <summary>
	/// Plain container with public mutable fields and no constructor logic. Each field is null
	/// until an initializer or caller assigns it, and SchemePalettes sets all 24 for every entry.
	/// </summary>
	public class SchemePalette
	{
		public RgbColor Ink;
		public RgbColor Text;
		public RgbColor Hover;
		public RgbColor Pale;
		public RgbColor Mist;
		public RgbColor Glow;
		public RgbColor Frost;
		public RgbColor Deep;
		public RgbColor Face;
		public RgbColor Rim;
		/// <summary>
		/// The fourteen fields from Darkest to Lightest are filled in this same order in every
		/// palette of SchemePalettes.
		/// </summary>
		public RgbColor Darkest;
		public RgbColor Dark;
		public RgbColor Shadow;
		public RgbColor Dim;
		public RgbColor Muted;
		public RgbColor Mid;
		public RgbColor Soft;
		public RgbColor Light;
		public RgbColor Bright;
		public RgbColor Lighter;
		public RgbColor Pastel;
		public RgbColor Faint;
		public RgbColor Whisper;
		public RgbColor Lightest;
	}
}
