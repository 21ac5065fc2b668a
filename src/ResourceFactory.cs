namespace DalraVel
{
	/// <summary>
	/// What makes a renderer's resources; a renderer's stand-in: it makes none.
	/// </summary>
	public class ResourceFactory : System.IDisposable
	{
		public void Dispose()
		{
		}
	}
}
