using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// A type that ConnectionTest's checks only build; it adds no member.
	/// </summary>
	public class hhqm
	{
		public hhqm(ContentSource source, List<SZO> first, List<decimal> values, List<SZO> second)
		{
		}
	}
}
