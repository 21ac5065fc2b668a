namespace DalraVel
{
	/// <summary>
	/// An entry of the options panel (SettingsController): its kind, the group it belongs to, its order
	/// and the control attached to it. A disabled entry (pnbp) ignores taps.
	/// </summary>
	public class ControlItem : LabelItem
	{
		public ItemKind frgm { get; set; }
		public ItemKind nggn { get; set; }
		public int brnn { get; set; }
		public ItemGroup qcpn { get; set; }
		public ControlItem hqdm { get; set; }
		public bool pnbp { get { return IsDisabled; } set { IsDisabled = value; } }

		public void nccn(bool disabled)
		{
			IsDisabled = disabled;
		}
	}
}
