namespace DalraVel
{
	/// <summary>
	/// A text widget (a label or an input field): its text, measuring a text, turning it and sizing it.
	/// </summary>
	public interface LabelBase
	{
		string Text { get; set; }
		Size MeasureText(string text, double maxWidth, double maxHeight);
		Size MeasureText(string text, ContainerFrame frame, double maxWidth, double maxHeight);
		void ApplyOrientation(InputEvent orientation);
		void SetSize(double width, double height);
		string Label2 { get; set; }
	}
}
