namespace DalraVel
{
	/// <summary>
	/// The pages of an element's option rows, one a side: NextPage is the first side that has rows
	/// (0 when none has).
	/// </summary>
	public class PageMetrics
	{
		public int NextPage;

		public PageMetrics(Presentation presentation)
		{
			presentation.RebuildActiveSides();
			NextPage = presentation.ActiveSides.Count > 0 ? (int)presentation.ActiveSides[0] : 0;
		}
	}
}
