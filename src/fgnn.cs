using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The results screen's host (ReportBuilder): the rank entries of its state by id, and the crew
	/// entries by "id:codriver|copilot".
	/// </summary>
	public class fgnn : LayoutHost
	{
		public fgnn(ESI context, IRuntimeSession session) : base(context, session)
		{
		}

		public Dictionary<string, dgnm> Crews { get; } = new Dictionary<string, dgnm>();

		public ETU hddp(string key)
		{
			return ((ESI)lmmn).gmmp.pfqn.Find(entry => entry.cqcp == key);
		}

		public dgnm fddp(string key)
		{
			dgnm crew;
			return Crews.TryGetValue(key, out crew) ? crew : null;
		}
	}
}
