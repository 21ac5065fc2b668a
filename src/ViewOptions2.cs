namespace DalraVel
{
	/// <summary>
	/// SummaryTest's measurements (BenchmarkOptions.Summary, logged as "mqr.*").
	/// </summary>
	public class ViewOptions2
	{
		public bool TypeMapCreation, ProbeCreation, ViewCreation, TestCreation, EmptyLoop, SceneRendering;
	}
}
