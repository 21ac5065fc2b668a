namespace DalraVel
{
	/// <summary>
	/// An axis pane being shown: its geometry, the Android context, the host whose element (a pane) holds its
	/// items, and the item selected by a drag and where.
	/// </summary>
	public class GeometryWrapper : System.IDisposable
	{
		public class PaneHost
		{
			public PaneView Element;
		}

		public Geometry Model;
		public object Context;
		public PaneHost Host = new PaneHost();
		public object SelectedItem;
		public Point SelectedPosition;

		public GeometryWrapper(Geometry model, PaneView element, object context)
		{
			Model = model;
			Host.Element = element;
			Context = context;
		}

		public void SelectItem(object item, Point position)
		{
			SelectedItem = item;
			SelectedPosition = position;
		}

		// RenderBenchmark: a pane made in the test host, or with nothing; let go, it lets its pane go.
		public GeometryWrapper(Geometry model, object context) : this(model, null, context)
		{
		}

		public GeometryWrapper()
		{
		}

		public void Dispose()
		{
			Host.Element = null;
		}
	}
}
