namespace DalraVel
{
	/// <summary>
	/// The heads-up display of a scene screen: a view over the whole scene (mpfm, the screen's board node, which takes
	/// the board's gestures), placed over the scene's frame with set bounds (gmfn) or reset bounds (lfg), and shown or
	/// hidden (rmrn).
	/// </summary>
	public class Hud
	{
		public ContainerFrame mpfm;
		private readonly SceneDescription scene;

		public Hud(SceneDescription scene, object context)
		{
			this.scene = scene;
			mpfm = new ContainerFrame(context) { DebugName = "hud" };
		}

		public void gmfn()
		{
			mpfm.SetBounds(0, 0, scene.Layout.Frame.Size.Width, scene.Layout.Frame.Size.Height);
		}

		public void lfg()
		{
			mpfm.ResetBounds(0, 0, scene.Layout.Frame.Size.Width, scene.Layout.Frame.Size.Height);
		}

		public void rmrn(bool shown)
		{
			mpfm.State = shown ? NodeState.Visible : NodeState.Hidden;
		}
	}
}
