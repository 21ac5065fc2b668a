using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// A page played by scrolling: loading an item shows it in the module, and its changes are the
	/// module's progress.
	/// </summary>
	public class ClipWrapper : RenderWrapper
	{
		public ClipChanges Changes;

		public ClipWrapper(SceneRenderer renderer, ClipBuilder model, ContainerFrame frame) : base(renderer, model, frame)
		{
			Changes = new ClipChanges(this);
		}

		// GridTest: a wrapper made for a scene on the test host draws in the host's root frame.
		public ClipWrapper(SceneDescription model, HostContext host) : this(null, (ClipBuilder)model, host.Root)
		{
		}

		public Task LoadAsync(ContentSource item, bool restart)
		{
			return ((PlaybackController)Module).LoadMedia(item, 0);
		}
	}
}
