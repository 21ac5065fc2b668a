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

		/// <summary>
		/// The clip list's own settings: its handles (each can be switched off), overlay colour, frame,
		/// layout locks, whether it follows the selection, the end it fills from and how it is aligned.
		/// </summary>
		public class ColorSet
		{
			public Brush2 Overlay = new Brush2(0, 0, 0);
		}

		public bool ShowHandles = true;
		public ColorSet Colors = new ColorSet();
		public SceneLayout Frame = new SceneLayout();
		public bool LockLayout;
		public bool ForceLayout;
		public bool FollowSelection = true;
		public ArrangeKind Arrange = ArrangeKind.Start;
		public Alignment3 Alignment = Alignment3.Default;
		public System.Collections.Generic.List<HandlePosition> DisabledHandles = new System.Collections.Generic.List<HandlePosition>();

		public bool IsHandleEnabled(HandlePosition position)
		{
			return ShowHandles && !DisabledHandles.Contains(position);
		}
	}
}
