namespace DalraVel
{
	/// <summary>
	/// A font being shown on the test host; a renderer's stand-in: it loads no glyphs.
	/// </summary>
	public class FontWrapper : System.IDisposable
	{
		public FontWrapper(FontSource source, HostContext host)
		{
		}

		public void Dispose()
		{
		}
	}
}
