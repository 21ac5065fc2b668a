namespace DalraVel
{
	/// <summary>
	/// The cache of a renderer's resources, which a renderer is initialized with; a renderer's stand-in: it keeps none.
	/// </summary>
	public class ResourceCache : System.IDisposable
	{
		public void Dispose()
		{
		}
	}
}
