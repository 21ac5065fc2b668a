namespace DalraVel
{
	/// <summary>
	/// RenderBenchmark's batches (BenchmarkOptions.Switches, logged as "nfpp.*").
	/// </summary>
	public class ChartOptions
	{
		public bool ContentRenderer, ResourceSlot, ScenePresenter, Geometry, Baseline, SceneRenderer, SurfaceTarget, StateBlock, Elements, Resources, Textures, ShapeRenderer, Fonts, Displays;
	}
}
