using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The modes that a screen may be in; the first is the default.
	/// </summary>
	public static class ModeCatalog
	{
		public static List<ModeEntry> Entries = new List<ModeEntry> { new ModeEntry { Name = "Default", DisplayName = "Default" } };

		public static ModeEntry Default
		{
			get { return Entries[0]; }
		}

		/// <summary>
		/// The index of the entry of the mode's name, or -1 when the catalogue has no such mode.
		/// </summary>
		public static int IndexOf(ModeEntry mode)
		{
			return mode == null ? -1 : Entries.FindIndex(entry => entry.Name == mode.Name);
		}

		public static ModeEntry qrmp
		{
			get { return Default; }
		}

		public static int lmdp(ModeEntry mode)
		{
			return IndexOf(mode);
		}
	}
}
