namespace DalraVel
{
	using System.Collections.Generic;
	
	using Newtonsoft.Json;
	
	
	/// <summary>
	/// Maps each LifeKind to a display colour; GetColor returns a clone, so callers can change
	/// their copy without altering the palette.
	/// </summary>
	public static class ColorPalette
	{
		private static Dictionary<LifeKind,RgbColor> colors;
		
		static ColorPalette()
		{
			colors = new Dictionary<LifeKind, RgbColor>();
			// Created maps to null: it has no colour of its own and falls back like a missing kind.
			colors.Add(LifeKind.Created, null);
			colors.Add(LifeKind.Flushed, new RgbColor(255,255,255));
			colors.Add(LifeKind.Sixth, new RgbColor(0,0,0));
			colors.Add(LifeKind.Seventh, new RgbColor(0,0,255));
			colors.Add(LifeKind.Cached, new RgbColor(178	,34,34));
			colors.Add(LifeKind.Evicted, new RgbColor(255	,215,0));
			colors.Add(LifeKind.Expired, new RgbColor(128	,128,128));
			colors.Add(LifeKind.Saved, new RgbColor(255	,0,255));
			colors.Add(LifeKind.Loaded, new RgbColor(255	,	165	,0));
			colors.Add(LifeKind.Removed, new RgbColor(112	,	128		,144));
			colors.Add(LifeKind.Reset, new RgbColor(255	,255		,0));
		}
		
		public static RgbColor GetColor(LifeKind kind)
		{
			if(colors.ContainsKey(kind) && colors[kind] != null)
			{
				return colors[kind].Clone();
			}
			// Any kind missing from the table or without a colour falls back to the Flushed colour.
			return colors[LifeKind.Flushed].Clone();
		}
		
		public static string ToRgbString(LifeKind kind)
		{
			var color = GetColor(kind);
			return string.Format("mbfn({0},{1},{2})",color.Red,color.Green,color.Blue);
		}
	}
}
