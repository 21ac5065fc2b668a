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

		// ExportTest: a slot made with a test's type map (Writer), and let go with its tile.
		public StateBlock Writer;

		public ResourceSlot(ResourceSource source, StateBlock writer, object context) : this(source, context)
		{
			Writer = writer;
		}

		public void Dispose()
		{
			((System.IDisposable)mpfm).Dispose();
		}
	}
}
