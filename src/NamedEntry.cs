/*
 * Plain holder pairing a text string with a SubtitleCue kind.
 */
namespace DalraVel
{
public class NamedEntry
	{
		public string Text;
		public SubtitleCue Kind;

		public NamedEntry ()
		{
		}
	}
}
