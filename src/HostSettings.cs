using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// What the host device offers (SessionState.Host): the option rows of the elements and the
	/// default profile depend on it.
	/// </summary>
	public class HostSettings
	{
		/// <summary>
		/// Name prefixes, in order of preference, of the profile that becomes the default.
		/// </summary>
		public List<string> ProfilePrefixes = new List<string>();
		public bool SupportsExtendedCycle;
		public bool SupportsValve = true;
		public bool SupportsTolerance = true;
		public bool SupportsLimit = true;
		public bool KeyboardEnabled;
		public bool KeyboardEventsEnabled;
		public bool ProgressEnabled = true;
		public bool MapProgressEnabled = true;
	}
}
