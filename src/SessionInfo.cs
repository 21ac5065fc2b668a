/*
 * Plain holder pairing a SubtitleTrack with a GameState owner.
 */
namespace DalraVel
{
public class SessionInfo
	{
		public SubtitleTrack Source;
		public GameState Owner;

		public SessionInfo ()
		{
		}
	}
}
