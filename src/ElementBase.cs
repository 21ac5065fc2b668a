namespace DalraVel
{
	/// <summary>
	/// A bare element, with nothing in it.
	/// </summary>
	public class ElementBase : System.IDisposable
	{
		public void Dispose()
		{
		}
	}
}
