namespace DalraVel
{
	// The roles of a playback module: it handles playback and listens to fills, bars and states. None of
	// them adds a member.
	public interface IPlaybackHandler
	{
	}

	public interface IFillListener
	{
	}

	public interface IBarListener
	{
	}

	public interface IStateListener
	{
	}
}
