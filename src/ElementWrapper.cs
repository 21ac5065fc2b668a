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
	}
}
