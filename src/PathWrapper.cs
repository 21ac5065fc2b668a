namespace DalraVel
{
	/// <summary>
	/// A path element.
	/// </summary>
	public class PathWrapper : ElementWrapper
	{
		public PathWrapper(ElementSource model, object context) : base(model, context)
		{
		}
	}
}
