namespace DalraVel
{
	/// <summary>
	/// An element that shows a path.
	/// </summary>
	public class PathWrapper : ElementWrapper
	{
		public PathWrapper(PathSource model, object context) : base(model, context)
		{
		}
	}
}
