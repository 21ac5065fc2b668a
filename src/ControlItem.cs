namespace DalraVel
{
	/// <summary>
	/// An entry of the options panel (SettingsController): its kind, the group it belongs to, its order
	/// and the control attached to it. A disabled entry (IsDisabled) ignores taps.
	/// </summary>
	public class ControlItem : LabelItem
	{
		public ItemKind frgm { get; set; }
		public ItemKind nggn { get; set; }
		public int brnn { get; set; }
		public ItemGroup qcpn { get; set; }
		public ControlItem hqdm { get; set; }

		public void nccn(bool disabled)
		{
			IsDisabled = disabled;
		}
	}
}
