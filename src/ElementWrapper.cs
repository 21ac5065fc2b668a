namespace DalraVel
{
	/// <summary>
	/// An element shown on the screen: its model, the Android context its views are made in, and its item
	/// (the panel that shows it, set when the panel attaches).
	/// </summary>
	public class ElementWrapper
	{
		public ElementSource Model;
		public object Context;
		public IDataItem Item;

		public ElementWrapper(ElementSource model, object context)
		{
			Model = model;
			Context = context;
		}

		// RenderBenchmark: an element made in the test host (the third argument is not read), and let go.
		public ElementWrapper(ElementSource model, object context, bool flag) : this(model, context)
		{
		}

		public void Dispose()
		{
			Item = null;
		}
	}
}
