using System.Collections.Generic;
using System.Linq;

namespace DalraVel
{
	/// <summary>
	/// Counts the event subscriptions of one object by name, so that those still left at its disposal can be
	/// reported.
	/// </summary>
	public class EventLog
	{
		private readonly Dictionary<string, int> counts = new Dictionary<string, int>();

		public void Register(string name)
		{
			int count;
			counts.TryGetValue(name, out count);
			counts[name] = count + 1;
		}

		public void Unregister(string name)
		{
			int count;
			counts.TryGetValue(name, out count);
			counts[name] = count - 1;
		}

		/// <summary>
		/// The names still subscribed (or unsubscribed more often than subscribed) with their counts, as
		/// "name:count" separated by spaces; empty when every subscription was undone.
		/// </summary>
		public string Dump()
		{
			return string.Join(" ", counts.Where(c => c.Value != 0).Select(c => c.Key + ":" + c.Value));
		}

		// 002: the names the screens give these (EventBinder is this class).
		public void mpgp(string name)
		{
			Register(name);
		}

		public void gpgp(string name)
		{
			Unregister(name);
		}

		public string pmdp()
		{
			return Dump();
		}

		public string GetSummary()
		{
			return Dump();
		}

		public string Detach()
		{
			return Dump();
		}
	}
}
