namespace DalraVel
{
	/// <summary>
	/// A resource shown as a corner tile: the Android context (ngpp), its model (lmmn) and its tile (mpfm), a
	/// ChartSeriesView made for it.
	/// </summary>
	public class ResourceSlot : System.IDisposable
	{
		public object ngpp;
		public ResourceSource lmmn;
		public PlayerPanel mpfm;

		public ResourceSlot(ResourceSource source, object context)
		{
			ngpp = context;
			lmmn = source;
			var view = new ChartSeriesView();
			mpfm = view;
			view.Initialize(this);
		}

		// RenderBenchmark, ExportTest: a slot made with a type map (not read); disposing it disposes its tile.
		public ResourceSlot(ResourceSource source, StateBlock map, object context) : this(source, context)
		{
		}

		public void Dispose()
		{
			((System.IDisposable)mpfm).Dispose();
		}
	}
}
