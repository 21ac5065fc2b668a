namespace DalraVel
{
	/// <summary>
	/// A holder of one resource: Attach takes it, and disposing the holder disposes it.
	/// </summary>
	public class ResourceHolder : System.IDisposable
	{
		public System.IDisposable Resource;

		public void Attach(System.IDisposable resource)
		{
			Resource = resource;
		}

		public void Dispose()
		{
			if (Resource != null)
				Resource.Dispose();
			Resource = null;
		}
	}
}
