namespace DalraVel
{
	/// <summary>
	/// A resource that holds nothing.
	/// </summary>
	public class EmptyResource : System.IDisposable
	{
		public void Dispose()
		{
		}
	}
}
