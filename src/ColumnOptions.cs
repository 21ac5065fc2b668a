namespace DalraVel
{
	/// <summary>
	/// GridTest's batches (BenchmarkOptions.Builders, logged as "pbfm.*").
	/// </summary>
	public class ColumnOptions
	{
		public bool Shapes, Clips, Effects, Scenes, Gradients, Transforms;
	}
}
