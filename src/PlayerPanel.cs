namespace DalraVel
{
	/// <summary>
	/// A corner tile of a resource slot: the view it shows (Element) and the frame it is attached to (Parent).
	/// </summary>
	public abstract class PlayerPanel
	{
		public abstract object Element { get; set; }
		public abstract object Parent { get; set; }

		// ScreenBase: a scene screen's tiles: their model, laid out with set (Relayout) or reset (ApplyBounds) bounds,
		// shown as their model says (UpdateVisibility), attached or detached (ToggleAttachment, SetAttached), and
		// fbb, which draws nothing more on a tile.
		public abstract ResourceSource Model { get; }
		public abstract void Relayout();
		public abstract void ApplyBounds();
		public abstract void UpdateVisibility();
		public abstract void ToggleAttachment(bool attach);
		public abstract void SetAttached(bool detached);

		public virtual void fbb()
		{
		}
	}
}
