namespace DalraVel
{
	/// <summary>
	/// A holder of a texture: Load takes the host it is drawn on, Unload lets it go.
	/// </summary>
	public class TextureHolder : ResourceHolder
	{
		public HostContext Host;

		public void Load(HostContext host)
		{
			Host = host;
		}

		public void Unload()
		{
			Host = null;
		}
	}
}
