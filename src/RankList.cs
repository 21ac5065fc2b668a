using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The rank entries of the results screen and whether their list is open (dnnm).
	/// </summary>
	public class RankList
	{
		public List<ETU> pfqn = new List<ETU>();
		public bool dnnm;

		public ETU lddp(string key)
		{
			return pfqn.Find(entry => entry.cqcp == key);
		}
	}
}
