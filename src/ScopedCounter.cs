namespace DalraVel
{
	/// <summary>
	/// A counter of a scope; disposing it ends the scope.
	/// </summary>
	public class ScopedCounter : System.IDisposable
	{
		public void Dispose()
		{
		}
	}
}
