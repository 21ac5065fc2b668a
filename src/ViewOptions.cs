namespace DalraVel
{
	/// <summary>
	/// How clips are shown: the mode, the viewport of the host, the font, alignments, colours and which
	/// parts show.
	/// </summary>
	public class ViewOptions
	{
		public class ColorSpec
		{
			public Brush2 Brush = new Brush2(255, 255, 255);
		}

		public LayoutMode Mode;
		public DebugItem Host;
		public double FontSize = 20;
		public FontEntry FontAsset = ViewUtils.GetFontList().Find(font => font.is_default);
		public TextAlignment LabelAlignment = TextAlignment.Left;
		public TextAlignment OverlayAlignment = TextAlignment.Left;
		public bool EmphasizeNumber;
		public bool EmphasizeTime;
		public ColorSpec TextColor = new ColorSpec();
		public double TextOpacity = 1;
		public ColorSpec ShadowColor = new ColorSpec { Brush = new Brush2(0, 0, 0) };
		public double ShadowStrength = 0.5;
		public bool ShowNumber = true;
		public bool ShowTime = true;
	}
}
