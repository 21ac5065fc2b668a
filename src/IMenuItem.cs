namespace DalraVel
{
	/// <summary>
	/// The labelled entries of a menu (MenuBinding is its own sink).
	/// </summary>
	public interface IMenuItem
	{
		LabelItem NewItem { get; }
		LabelItem OpenItem { get; }
		LabelItem SaveItem { get; }
		LabelItem CutItem { get; }
		LabelItem CopyItem { get; }
		LabelItem PasteItem { get; }
		LabelItem FirstToggle { get; }
		LabelItem SecondToggle { get; }
		LabelItem ApplyItem { get; }
	}
}
