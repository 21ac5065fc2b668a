namespace DalraVel
{
	/// <summary>
	/// An element shown on the screen: its model, the Android context its views are made in, and its item
	/// (the panel that shows it, set when the panel attaches).
	/// </summary>
	public class ElementWrapper : System.IDisposable
	{
		public ElementSource Model;
		public object Context;
		public IDataItem Item;

		public ElementWrapper(ElementSource model, object context)
		{
			Model = model;
			Context = context;
		}

		// ChartTest, ExportTest, RenderBenchmark: an element built on the test host has a frame of its own at its bounds
		// (Frame), which takes touches when the element is interactive; it is let go with the wrapper.
		public HybridViewBase Frame;

		public ElementWrapper(ElementSource model, HostContext host, bool interactive) : this(model, host.Activity)
		{
			model.IsInteractive = interactive;
			Frame = new ContainerFrame(host.Activity) { DebugName = "element", Enabled = interactive };
			Frame.SetBounds(model.Bounds);
		}

		public void Dispose()
		{
			Item = null;
			if (Frame != null)
				Frame.Dispose();
			Frame = null;
		}
	}
}
