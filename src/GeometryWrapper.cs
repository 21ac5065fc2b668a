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

		// ExportTest, RenderBenchmark: a geometry shown on the test host: an element in a frame at its model's region,
		// let go with it.
		public ElementWrapper Element;

		public GeometryWrapper(Geometry model, HostContext host) : this(model, null, host.Activity)
		{
			Element = new ElementWrapper(new ElementSource { Bounds = model.Model.Region }, host, true);
		}

		// RenderBenchmark: a pane made with nothing.
		public GeometryWrapper()
		{
		}

		public void Dispose()
		{
			Host.Element = null;
			if (Element != null)
				Element.Dispose();
		}
	}
}
