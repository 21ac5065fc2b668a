using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// A test host that makes its own root frame: initializing it makes the frame (named rlqm, as the app's root
	/// frames) in the device's context, with the device and resource cache it is given, and renders it (RenderAsync)
	/// when AutoStart is set; disposing it disposes the frame. A renderer's stand-in: it draws nothing.
	/// </summary>
	public class ContentRenderer : HostContext, System.IDisposable
	{
		public bool AutoStart = true;

		public async Task InitializeAsync(Bounds bounds, RenderMode mode, object device, ResourceCache cache)
		{
			GraphicsDevice = device;
			ResourceCache = cache;
			Root = new ContainerFrame(device) { DebugName = "rlqm" };
			if (AutoStart)
				await RenderAsync(bounds, mode, null, null);
		}

		public void Dispose()
		{
			Root.Dispose();
		}
	}
}
