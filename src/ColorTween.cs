/*
 * Animates a color through color-harmony targets and supplies the HSV and RGB conversions behind
 * them. ColorTween keeps a fixed start color and derives target colors from it, one harmony kind
 * at a time. On each GetColor call it steps a counter toward the target and back, blending start
 * and target linearly; after each return trip it takes the next target, then the next kind,
 * wrapping after six. RgbColor's static helpers produce the targets by converting to HsvColor,
 * rotating the hue and converting back. RgbColor can also own a tween and keeps a backup of its
 * channels for Restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
namespace DalraVel
{
	/// <summary>
	/// The DataContract and DataMember Name values are the element names used in serialized data,
	/// so changing any of them stops existing serialized data from mapping onto these members.
	/// </summary>
	[DataContract(Name = "ZZO")]
	public class ColorTween
	{
		#region data (serialized)
		[DataMember(Name = "ZW")]
		public RgbColor StartColor;
		[DataMember(Name = "AX")]
		public RgbColor EndColor;
		[DataMember(Name = "WW")]
		public double Progress;
		[DataMember(Name = "XW")]
		public double Steps;
		[DataMember(Name = "AIE")]
		public ToggleKind Phase;
		#endregion

		#region calculated
		/// <summary>
		/// These fields are not data members, so they are absent after deserialization. Start
		/// builds them, and GetColor needs them as soon as a return trip ends and the next target
		/// is chosen.
		/// </summary>
		private List<AccessKind> ColorSchemes;
		/// <summary>
		/// Index into ColorSchemes. It wraps to 0 after the sixth kind.
		/// </summary>
		private int ColorSchemeIndex;
		/// <summary>
		/// Index into CurrentTransitionTargets. It is reset to 0 whenever the scheme advances.
		/// </summary>
		private int ColorTransitionIndex;
		/// <summary>
		/// Targets for the current kind, always recomputed from the unchanging StartColor, so a
		/// given start always yields the same cycle. Depending on the kind, the list holds one, two
		/// or three colors.
		/// </summary>
		private List<RgbColor> CurrentTransitionTargets;
		private AccessKind CurrentColorScheme
		{
			get { return ColorSchemes[ColorSchemeIndex]; }
		}
		private RgbColor CurrentTransitionTarget
		{
			get
			{
				RgbColor color = CurrentTransitionTargets[ColorTransitionIndex];
				// Returns a copy so that EndColor never shares an instance with the target list.
				return color.Clone();
			}
		}
		#endregion


		/// <summary>
		/// Must run before GetColor. It copies the given color, so later changes to the caller's
		/// object do not move the start point. It then selects the first kind, which has a single
		/// complementary target, and begins at progress 0 heading outward over 100 steps.
		/// </summary>
		public void Start(RgbColor color)
		{
			ColorSchemes = new List<AccessKind>();
			ColorSchemes.Add(AccessKind.Read);
			ColorSchemes.Add(AccessKind.Write);
			ColorSchemes.Add(AccessKind.Append);
			ColorSchemes.Add(AccessKind.Delete);
			ColorSchemes.Add(AccessKind.Create);
			ColorSchemes.Add(AccessKind.Execute);

			ColorSchemeIndex = 0;
			ColorTransitionIndex = 0;

			StartColor = color.Clone();
			// The targets must exist before EndColor is read, because CurrentTransitionTarget
			// indexes this list.
			CurrentTransitionTargets = LColorSchemePoints(CurrentColorScheme, StartColor);
			EndColor = CurrentTransitionTarget;
			Steps = 100;
			Progress = 0;
			Phase = ToggleKind.Off;

			AIInternalUpdate();
		}

		/// <summary>
		/// Returns the next frame and advances the counter, so each call moves the animation one
		/// step. Phase Off counts up from 0; once progress is within 5 of Steps, the phase flips to
		/// On and progress jumps to Steps. On counts down until progress is within 5 of 0, then
		/// flips back and loads the next target. With Steps 100, outward frames use progress 0 to
		/// 94, the flip frame uses 100, and the return leg runs down to 6 before the next target
		/// starts at 0.
		/// </summary>
		public RgbColor GetColor(ThemeState state)
		{
			//see if the transition reached the end color
			if (Phase == ToggleKind.Off && Progress + 5 >= Steps)
			{
				//switch direction
				Phase = ToggleKind.On;
				Progress = Steps;
			}
			else if (Phase == ToggleKind.On && Progress <= 5) //reached home
			{
				Phase = ToggleKind.Off;
				Progress = 0;

				//move to the next target, or to the next scheme when all targets are done
				ColorTransitionIndex++;
				// After the last target of a kind, the next kind is selected and its targets are
				// rebuilt. After the sixth kind the cycle wraps to the first, so the animation
				// never ends. One full cycle visits 1+2+2+2+3+3 = 13 targets.
				if (ColorTransitionIndex >= CurrentTransitionTargets.Count)
				{
					ColorTransitionIndex = 0;
					ColorSchemeIndex++;
					if (ColorSchemeIndex >= ColorSchemes.Count)
					{
						ColorSchemeIndex = 0;
					}
					CurrentTransitionTargets = LColorSchemePoints(CurrentColorScheme, StartColor);
				}
				// EndColor changes only here, at the home end of a trip. This frame is computed
				// with progress 0, where EndColor's blend weight is 0, so swapping targets causes
				// no jump.
				EndColor = CurrentTransitionTarget;
				AIInternalUpdate();
			}

			// current holds the value before the step, so the returned frame reflects the counter
			// as it was on entry to this call.
			double current = Progress;
			Progress += (Phase == ToggleKind.Off) ? 1 : -1;

			double total = Steps;
			double total2 = (total - 1);
			// offset is the blend weight of EndColor, reaching 1 at progress Steps - 1. With Steps
			// 100 and progress 33, offset is 33/99 = 1/3, so a start red of 30 and an end red of
			// 240 give 20 + 80 + 0.5 = 100.5, truncated to 100. The RgbColor constructor clamps
			// each channel to 0..255.
			double offset = current / total2;
			// Adding 0.5 before the int cast rounds non-negative values to the nearest integer.
			int R = (int)(((1.0 - offset) * StartColor.Red) + (offset * EndColor.Red) + 0.5);
			int G = (int)(((1.0 - offset) * StartColor.Green) + (offset * EndColor.Green) + 0.5);
			int B = (int)(((1.0 - offset) * StartColor.Blue) + (offset * EndColor.Blue) + 0.5);

			return new RgbColor(R, G, B);
		}

		#region COLOR THEORY
		/// <summary>
		/// Maps each kind to a harmony helper. Read yields one complementary color; Write, Append
		/// and Delete yield two each; Create and Execute yield three each. Any other value falls
		/// through to the square set.
		/// </summary>
		private List<RgbColor> LColorSchemePoints(AccessKind type, RgbColor hc)
		{
			List<RgbColor> list = new List<RgbColor>();
			switch (type)
			{
				case AccessKind.Read:
					list.Add(RgbColor.ComplementaryColor(hc));
					break;
				case AccessKind.Write:
					list = RgbColor.AnalogousColors(hc);
					break;
				case AccessKind.Append:
					list = RgbColor.TriadicColors(hc);
					break;
				case AccessKind.Delete:
					list = RgbColor.SplitComplementaryColors(hc);
					break;
				case AccessKind.Create:
					list = RgbColor.RectangleColors(hc);
					break;
				case AccessKind.Execute:
				default:
					list = RgbColor.SquareColors(hc);
					break;
			}
			return list;
		}
		#endregion

		private void AIInternalUpdate()
		{
		}
	}

	/// <summary>
	/// Hue, saturation and brightness color. The three-value constructor goes through the property
	/// setters, so hue is wrapped below 360 and the other two are range-checked. The RgbColor
	/// constructor writes the fields directly.
	/// </summary>
	[DataContract(Name = "TAU")]
	public class HsvColor
	{
		#region data members
		[DataMember(Name = "Z")]
		private double _hue;//range from 0 to 360
		[DataMember(Name = "VE")]
		private double _sat; //range from 0 to 1
		[DataMember(Name = "AI")]
		private double _bright;//range from 0 to 1
		#endregion

		#region variables
		public double Hue
		{
			get { return _hue; }
			// Negative hues are wrapped, so -30 becomes 330. The result is then taken mod 360,
			// so 390 becomes 30 and 360 becomes 0.
			set
			{
				if ( value<0 )
				{
					value = value % 360 + 360;
				}
				if (value > 360)
				{
					this._hue = value % 360;
				}

				_hue = value % 360;
			}
		}
		public double Saturation
		{
			get { return _sat; }
			set
			{
				// A value outside 0..1 triggers Guard.Fail before the assignment below.
				if ( value<0 || value >1 )
				{
					Guard.Fail( "qfqm:mndn" );
				}
				_sat = value;
			}
		}
		public double Brightness
		{
			get { return _bright; }
			set
			{
				// Same 0..1 check as Saturation, with its own code string.
				if ( value < 0 || value > 1)
				{
					Guard.Fail("qfqm:qrhm");
				}
				_bright = value;
			}
		}
		#endregion 

		#region constructors
		public HsvColor(double iHue, double iSat, double iBright )
		{
			this.Hue = iHue;
			this.Saturation = iSat;
			this.Brightness = iBright;
		}
		/// <summary>
		/// Brightness is the largest channel divided by 255, and saturation is (max - min) / max.
		/// Hue depends on which channel is largest, measured in sixths of the circle and multiplied
		/// by 60. For (0, 0, 255), blue is max, so hue = 4 + 0 = 4, times 60 gives 240, with
		/// saturation 1 and brightness 1. An all-zero input keeps 0, 0, 0.
		/// </summary>
		public HsvColor(RgbColor eColor)
		{
			_hue = 0.0;
			_sat = 0.0;
			_bright = 0.0;

			if (eColor.Red != 0 || eColor.Green != 0 || eColor.Blue != 0)
			{

				double r = (double)eColor.Red / 255;
				double g = (double)eColor.Green / 255;
				double b = (double)eColor.Blue / 255;

				double min = Math.Min(Math.Min(r, g), b);
				double max = Math.Max(Math.Max(r, g), b);

				_bright = max;

				double diff = max - min;

				// When all channels are equal, diff is 0, so hue and saturation both stay 0.
				if (diff != 0)
				{
					if (r == max)
					{
						_hue = (g - b) / diff;
					}
					else if (g == max)
					{
						_hue = 2.0 + (b - r) / diff;
					}
					else
					{
						_hue = 4.0 + (r - g) / diff;
					}
				}
				this._hue *= 60;
				// Only the red-max branch can go negative. For example, (255, 0, 51) gives (0 -
				// 0.2) / 1 = -0.2, times 60 = -12, stored as 348.
				if (this._hue < 0)
				{
					this._hue += 360;
				}

				if (diff != 0 && max != 0)
				{
					this._sat = diff / max;
				}
			}
		}
		#endregion

		#region methods
		public HsvColor Clone()
		{
			// Copies through the checking constructor, so saturation and brightness are validated
			// again.
			return new HsvColor(_hue, _sat, _bright);
		}
		#endregion

		#region static methods
		/// <summary>
		/// Black and white get fixed opposites, HSV white and HSV black. Any other color keeps its
		/// saturation and brightness and turns its hue by 178 degrees, wrapped by the setter; for
		/// example, 300 becomes 118.
		/// </summary>
		public static HsvColor GetComplementary(RgbColor color)
		{
			HsvColor c;
			if (color.Red == 0 && color.Green == 0 && color.Blue == 0)
			{
				c = new HsvColor(0, 0, 1);
			}
			else if (color.Red == 255 && color.Green == 255 && color.Blue == 255)
			{
				c = new HsvColor(0, 0, 0);
			}
			else
			{
				HsvColor hsv = new HsvColor(color);

				c = new HsvColor(hsv.Hue + 178, hsv.Saturation, hsv.Brightness);
			}

			return c;
		}
		/// <summary>
		/// The harmony builders share one pattern: black and white get fixed, fully saturated hues,
		/// and any other color keeps its saturation and brightness while its hue is offset. Here
		/// the offsets are +30 and -30, so hue 350 gives 20 and 320.
		/// </summary>
		public static List<HsvColor> GetAnalogous(RgbColor color)
		{
			HsvColor first;
			HsvColor second;
			if (color.Red == 0 && color.Green == 0 && color.Blue == 0)
			{
				first = new HsvColor(30, 1, 1);
				second = new HsvColor(60, 1, 1);
			}
			else if (color.Red == 255 && color.Green == 255 && color.Blue == 255)
			{
				first = new HsvColor(90, 1, 1);
				second = new HsvColor(120, 1, 1);
			}
			else
			{
				HsvColor hsv = new HsvColor(color);

				first = new HsvColor(hsv.Hue + 30, hsv.Saturation, hsv.Brightness);
				// A negative result is wrapped by the Hue setter. For example, a hue of 10 gives
				// -20, which becomes 340.
				second = new HsvColor(hsv.Hue - 30, hsv.Saturation, hsv.Brightness);
			}
			List<HsvColor> list = new List<HsvColor>();
			list.Add(first);
			list.Add(second);
			return list;
		}
		/// <summary>
		/// Offsets of +120 and -120. For black the fixed hues are 60 then 120; for white they are
		/// the same two in reverse order.
		/// </summary>
		public static List<HsvColor> GetTriadic(RgbColor color)
		{
			HsvColor first;
			HsvColor second;
			if (color.Red == 0 && color.Green == 0 && color.Blue == 0)
			{
				first = new HsvColor(60, 1, 1);
				second = new HsvColor(120, 1, 1);
			}
			else if (color.Red == 255 && color.Green == 255 && color.Blue == 255)
			{
				first = new HsvColor(120, 1, 1);
				second = new HsvColor(60, 1, 1);
			}
			else
			{
				HsvColor hsv = new HsvColor(color);

				first = new HsvColor(hsv.Hue + 120, hsv.Saturation, hsv.Brightness);
				// A negative hue here is wrapped by the Hue setter. For example, a hue of 60
				// gives -60, which becomes 300.
				second = new HsvColor(hsv.Hue - 120, hsv.Saturation, hsv.Brightness);
			}
			List<HsvColor> list = new List<HsvColor>();
			list.Add(first);
			list.Add(second);
			return list;
		}
		/// <summary>
		/// Offsets of +150 and -150, so hue 300 gives 90 and 150.
		/// </summary>
		public static List<HsvColor> GetSplitComplementary(RgbColor color)
		{
			HsvColor first;
			HsvColor second;
			if (color.Red == 0 && color.Green == 0 && color.Blue == 0)
			{
				first = new HsvColor(45, 1, 1);
				second = new HsvColor(90, 1, 1);
			}
			else if (color.Red == 255 && color.Green == 255 && color.Blue == 255)
			{
				first = new HsvColor(90, 1, 1);
				second = new HsvColor(45, 1, 1);
			}
			else
			{
				HsvColor hsv = new HsvColor(color);

				first = new HsvColor(hsv.Hue + 150, hsv.Saturation, hsv.Brightness);
				// For a hue of 100, -50 is wrapped to 310.
				second = new HsvColor(hsv.Hue - 150, hsv.Saturation, hsv.Brightness);
			}

			List<HsvColor> lst = new List<HsvColor>();
			lst.Add(first);
			lst.Add(second);

			return lst;
		}
		/// <summary>
		/// 3 tetrad
		/// </summary>
		public static List<HsvColor> GetRectangle(RgbColor color)
		{
			// Three targets at hue offsets +120, -60 and +180. For black the first is HSV (0, 0,
			// 1) and for white it is HSV (0, 0, 0), each followed by two fixed hues.
			HsvColor first;
			HsvColor second;
			HsvColor third;
			if (color.Red == 0 && color.Green == 0 && color.Blue == 0)
			{
				first = new HsvColor(0, 0, 1);
				second = new HsvColor(30, 1, 1);
				third = new HsvColor(150, 1, 1);
			}
			else if (color.Red == 255 && color.Green == 255 && color.Blue == 255)
			{
				first = new HsvColor(0, 0, 0);
				second = new HsvColor(150, 1, 1);
				third = new HsvColor(30, 1, 1);
			}
			else
			{
				HsvColor hsv = new HsvColor(color);

				first = new HsvColor(hsv.Hue + 120, hsv.Saturation, hsv.Brightness);
				// Below 60 the result is wrapped by the Hue setter. For example, a hue of 20
				// gives -40, which becomes 320.
				second = new HsvColor(hsv.Hue - 60, hsv.Saturation, hsv.Brightness);
				third = new HsvColor(hsv.Hue + 180, hsv.Saturation, hsv.Brightness);
			}
			List<HsvColor> list = new List<HsvColor>();
			list.Add(first);
			list.Add(second);
			list.Add(third);
			return list;
		}
		/// <summary>
		/// 3 square
		/// </summary>
		public static List<HsvColor> GetSquare(RgbColor color)
		{
			// Offsets of +90, -90 and +180, so hue 200 gives 290, 110 and 20.
			HsvColor first;
			HsvColor second;
			HsvColor third;
			if (color.Red == 0 && color.Green == 0 && color.Blue == 0)
			{
				first = new HsvColor(0, 0, 1);
				second = new HsvColor(60, 1, 1);
				third = new HsvColor(120, 1, 1);
			}
			else if (color.Red == 255 && color.Green == 255 && color.Blue == 255)
			{
				first = new HsvColor(0, 0, 0);
				second = new HsvColor(120, 1, 1);
				third = new HsvColor(60, 1, 1);
			}
			else
			{
				HsvColor hsv = new HsvColor(color);

				first = new HsvColor(hsv.Hue + 90, hsv.Saturation, hsv.Brightness);
				// Below 90 the result is wrapped by the Hue setter. For example, a hue of 30
				// gives -60, which becomes 300.
				second = new HsvColor(hsv.Hue - 90, hsv.Saturation, hsv.Brightness);
				third = new HsvColor(hsv.Hue + 180, hsv.Saturation, hsv.Brightness);
			}
			List<HsvColor> list = new List<HsvColor>();
			list.Add(first);
			list.Add(second);
			list.Add(third);
			return list;
		}
		#endregion

		public override string ToString()
		{
			return string.Format("{0},{1},{2}",Hue,Saturation,Brightness);
		}
	}

	#region RgbColor

	/// <summary>
	/// Integer channels that every setting constructor clamps to 0..255. The parameterless
	/// constructor sets nothing, leaving all three at 0. From outside the class the channels are
	/// read-only and change only through Animate and Restore.
	/// </summary>
	[DataContract(Name = "XAU")]
	public class RgbColor
	{
		#region data members
		[DataMember(Name = "SE")]
		private int _eR;
		[DataMember(Name = "X")]
		private int _eG;
		[DataMember(Name = "U")]
		private int _eB;
		#endregion

		/// <summary>
		/// _tween and _backup are not data members, so a deserialized color has neither, and
		/// Animate and Restore then do nothing.
		/// </summary>
		private ColorTween _tween;
		private RgbColor _backup;

		#region variables
		public int Red
		{
			get { return _eR; }
		}
		public int Green
		{
			get { return _eG; }
		}
		public int Blue
		{
			get { return _eB; }
		}
		#endregion

		#region private methods
		private void Clamp() //keeps values within 0..255
		{
			if (_eR < 0)
			{
				_eR = 0;
			}
			if (_eG < 0)
			{
				_eG = 0;
			}
			if (_eB < 0)
			{
				_eB = 0;
			}
			if (_eR > 0xFF)
			{
				_eR = 0xFF;
			}
			if (_eG > 0xFF)
			{
				_eG = 0xFF;
			}
			if (_eB > 0xFF)
			{
				_eB = 0xFF;
			}
		}
		#endregion

		#region constructors
		public RgbColor() { }
		public RgbColor(int iR, int iG, int iB)
		{
			_eR = iR;
			_eG = iG;
			_eB = iB;
			Clamp();
		}
		/// <summary>
		/// Reads the first six characters as three two-digit hex pairs, so "A0B1C2" gives 160, 177,
		/// 194. A string shorter than six characters makes Substring throw. A leading # or any
		/// other non-hex character makes int.Parse throw.
		/// </summary>
		public RgbColor(string hexCode)
		{
			this._eR = int.Parse(hexCode.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
			this._eG = int.Parse(hexCode.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
			this._eB = int.Parse(hexCode.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
			Clamp();
		}
		/// <summary>
		/// Hue / 60 picks one of six sectors, and the fraction within the sector sets the rising or
		/// falling channel through p, q and t. The setter keeps hue below 360, so sectors run 0..5
		/// and default covers 5. Results are truncated, not rounded: HSV (0, 1, 1) gives 255, 0, 0,
		/// while saturation 0 with brightness 0.5 gives 127 in each channel.
		/// </summary>
		public RgbColor(HsvColor hsbColor)
		{
			if (hsbColor.Saturation == 0)
			{
				_eR = (int)(hsbColor.Brightness * 255);
				_eG = _eR;
				_eB = _eR;
			}
			else
			{
				double sectorPos = hsbColor.Hue / 60;
				int sectorNumber = (int)Math.Floor(sectorPos);
				double fractionalSector = sectorPos - sectorNumber;

				double p = hsbColor.Brightness * (1 - hsbColor.Saturation);
				double q = hsbColor.Brightness * (1 - hsbColor.Saturation * fractionalSector);
				double t = hsbColor.Brightness * (1 - hsbColor.Saturation * (1 - fractionalSector));

				switch ( sectorNumber )
				{
					case 0:
						_eR = (int)(hsbColor.Brightness * 255);
						_eG = (int)(t * 255);
						_eB = (int)(p * 255);
						break;
					case 1:
						_eR = (int)(q * 255);
						_eG = (int)(hsbColor.Brightness * 255);
						_eB = (int)(p * 255);
						break;
					case 2:
						_eR = (int)(p * 255);
						_eG = (int)(hsbColor.Brightness * 255);
						_eB = (int)(t * 255);
						break;
					case 3:
						_eR = (int)(p * 255);
						_eG = (int)(q * 255);
						_eB = (int)(hsbColor.Brightness * 255);
						break;
					case 4:
						_eR = (int)(t * 255);
						_eG = (int)(p * 255);
						_eB = (int)(hsbColor.Brightness * 255);
						break;
					default:
						_eR = (int)(hsbColor.Brightness * 255);
						_eG = (int)(p * 255);
						_eB = (int)(q * 255);
						break;
				}
			}
			Clamp();
		}
		#endregion

		#region methods
		public RgbColor Clone()
		{
			return new RgbColor(_eR, _eG, _eB);
		}
		/// <summary>
		/// Moves each channel a fraction of the way toward 255. A level of 0 or below returns the
		/// same instance, not a copy. The fraction is offsets[level], so level 1 uses 0.23 and
		/// index 0 is never reached; level 10 and above use 0.47. For red 100 at level 1: 155 *
		/// 0.23 + 100 = 135.65, truncated to 135.
		/// </summary>
		public static RgbColor Tint(RgbColor color, int level)
		{
			if ( level <= 0 ) return color;
			List<double> offsets = new List<double>();
			offsets.Add(0.20);
			offsets.Add(0.23);
			offsets.Add(0.26);
			offsets.Add(0.29);
			offsets.Add(0.32);
			offsets.Add(0.35);
			offsets.Add(0.38);
			offsets.Add(0.41);
			offsets.Add(0.44);
			offsets.Add(0.47);

			double offset = level < offsets.Count ? offsets[level] : offsets[offsets.Count - 1];

			double red = ((((double)(0xFF - color.Red))) * offset) + color.Red;
			double green = ((((double)(0xFF - color.Green))) * offset) + color.Green;
			double blue = ((((double)(0xFF - color.Blue))) * offset) + color.Blue;
			return new RgbColor((int)red, (int)green, (int)blue);
		}

		public static RgbColor ComplementaryColor(RgbColor color)
		{
			return new RgbColor(HsvColor.GetComplementary(color));
		}
		public static List<RgbColor> AnalogousColors(RgbColor color)
		{
			List<HsvColor> hsvlist = HsvColor.GetAnalogous(color);

			List<RgbColor> lst = new List<RgbColor>();
			lst.Add(new RgbColor(hsvlist[0]));
			lst.Add(new RgbColor(hsvlist[1]));

			return lst;
		}
		public static List<RgbColor> TriadicColors(RgbColor color)
		{
			List<HsvColor> hsvlist = HsvColor.GetTriadic(color);

			List<RgbColor> lst = new List<RgbColor>();
			lst.Add(new RgbColor(hsvlist[0]));
			lst.Add(new RgbColor(hsvlist[1]));

			return lst;
		} 
		public static List<RgbColor> SplitComplementaryColors(RgbColor color)
		{
			List<HsvColor> hsvlist = HsvColor.GetSplitComplementary(color);

			List<RgbColor> lst = new List<RgbColor>();
			lst.Add(new RgbColor(hsvlist[0]));
			lst.Add(new RgbColor(hsvlist[1]));

			return lst;
		}
		/// <summary>
		/// 3 tetrad
		/// </summary>
		public static List<RgbColor> RectangleColors(RgbColor color)
		{
			List<HsvColor> hsvlist = HsvColor.GetRectangle(color);

			List<RgbColor> lst = new List<RgbColor>();
			lst.Add(new RgbColor(hsvlist[0]));
			lst.Add(new RgbColor(hsvlist[1]));
			lst.Add(new RgbColor(hsvlist[2]));

			return lst;
		}
		/// <summary>
		/// 3 square
		/// </summary>
		public static List<RgbColor> SquareColors(RgbColor color)
		{
			List<HsvColor> hsvlist = HsvColor.GetSquare(color);

			List<RgbColor> lst = new List<RgbColor>();
			lst.Add(new RgbColor(hsvlist[0]));
			lst.Add(new RgbColor(hsvlist[1]));
			lst.Add(new RgbColor(hsvlist[2]));

			return lst;
		}
		#endregion

		public override string ToString()
		{
			return string.Format("{0},{1},{2}",_eR,_eG,_eB);
		}
		/// <summary>
		/// Saves one copy of the current channels for Restore and starts a fresh tween from another
		/// copy. This keeps the tween's start point unaffected by the frames Animate writes back
		/// into this object.
		/// </summary>
		public void StartAnimation()
		{
			this._backup = Clone();
			this._tween = new ColorTween();
			this._tween.Start(Clone());
		}
		/// <summary>
		/// Overwrites the channels with the tween's next frame, advancing the tween one step per
		/// call. Before StartAnimation this does nothing.
		/// </summary>
		public void Animate(ThemeState state)
		{
			if (_tween != null)
			{
				RgbColor c = _tween.GetColor(state);
				this._eR = c.Red;
				this._eG = c.Green;
				this._eB = c.Blue;
			}
		}
		/// <summary>
		/// Puts back the channels saved by the last StartAnimation. The tween is kept, so a later
		/// Animate continues from where it left off.
		/// </summary>
		public void Restore()
		{
			if (_backup != null)
			{
				this._eR = _backup.Red;
				this._eG = _backup.Green;
				this._eB = _backup.Blue;
			}
		}
		/// <summary>
		/// After this, Restore does nothing until StartAnimation saves a new backup.
		/// </summary>
		public void ClearBackup()
		{
			if (_backup != null)
			{
				_backup = null;
			}
		}
	}
	#endregion

	[DataContract(Name = "ZAU")]
	public class ThemeSnapshot
	{
		[DataMember(Name = "ZIE")]
		public ThemeState Theme;
		[DataMember(Name = "EYI")]
		public double Opacity;
		[DataMember(Name = "YZT")]
		public double Scale;
		[DataMember(Name = "OO")]
		public double Thickness;
		public ThemeSnapshot()
		{
		}
		/// <summary>
		/// Deep-copies Theme through ThemeState.Clone, which shares its Animation object. Theme
		/// must be non-null, or this throws NullReferenceException.
		/// </summary>
		public ThemeSnapshot Clone()
		{
			return new ThemeSnapshot()
			{
				Opacity = this.Opacity,
				Scale = this.Scale,
				Thickness = this.Thickness,
				Theme = this.Theme.Clone()
			};
		}
	}
}
