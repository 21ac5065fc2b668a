using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The other competitors of the results screen: whether the section (bhd) and its lines (bcg) show.
	/// </summary>
	public class CompetitorList
	{
		public List<ZUU> blqn = new List<ZUU>();
		public bool bhd, bcg;

		/// <summary>
		/// Whether the line of a key is selected.
		/// </summary>
		public bool bqbp(string key)
		{
			ZUU line = blqn.Find(entry => entry.cqcp == key);
			return line != null && line.lfl;
		}
	}
}
