namespace DalraVel
{
	/// <summary>
	/// ExportTest's batches (BenchmarkOptions.Export, logged as "rpfm.*").
	/// </summary>
	public class ExportOptions
	{
		public bool Resources, LocationView, PointPicker, Timeline, Geometry, Splash, Panels, Fonts;
	}
}
