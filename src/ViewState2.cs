namespace DalraVel
{
	/// <summary>
	/// The drawing style of a scene's element: the radius of its corners.
	/// </summary>
	public class ViewState2
	{
		public double CornerRadius;

		public ViewState2(SceneDescription scene)
		{
			CornerRadius = ContentLoaders.CornerUnit;
			this.scene = scene;
		}

		// ScreenBase: the layers of a scene screen: the scene's own (rmfm: an underlay lies under the others) and the
		// highest (pmfm), its left panel's (pggp: under the board's picture for an underlay, else between the corner
		// tiles and the right panel) and the corner tiles' (qgnp), in the stacking board picture 2, highlights 3,
		// controller 4, tiles, right panel 7, backdrop 8, board node 9, restart button 10.
		private readonly SceneDescription scene;
		public static int qgnp = 5;

		public int rmfm
		{
			get { return scene.frgm == EffectKind.Underlay ? 0 : 1; }
		}

		public int pmfm
		{
			get { return 1; }
		}

		public int pggp
		{
			get { return scene.frgm == EffectKind.Underlay ? 1 : 6; }
		}
	}
}
