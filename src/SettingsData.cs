namespace DalraVel
{
	/// <summary>
	/// The settings of the current view: the two colour series a preset writes, which of the two
	/// modes is primary, and the position kept for each mode.
	/// </summary>
	public class SettingsData
	{
		public ThemeSnapshot PrimarySeries;
		public ThemeSnapshot SecondarySeries;
		public bool IsPrimary;
		public double PrimaryPosition;
		public double SecondaryPosition;
	}
}
