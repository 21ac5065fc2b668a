namespace DalraVel
{
	/// <summary>
	/// The processor of a peer session (PeerSession.Link): it adds nothing to the base processor.
	/// </summary>
	public class PeerHandle : NodeProcessorBase
	{
		public PeerHandle(LayoutHost layoutHost) : base(layoutHost)
		{
		}
	}
}
