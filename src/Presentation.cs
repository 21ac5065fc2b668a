using System.Runtime.Serialization;

namespace DalraVel
{
	/// <summary>
	/// Base of the model's elements (Shape, Controller, Actuator, ScaleRule, ...), made by
	/// SessionState.CreateElement from their FieldKind. Refresh fills Constraints with the element's
	/// option rows.
	/// </summary>
	[DataContract]
	public abstract class Presentation : SceneNode
	{
		public bool ShowsLabels;
		public bool IsInitialized;
		public Flag BackgroundPaint;
		public Alignment FrameStyleSetting;
		public Alignment BorderStyle;

		public double StartScale = 1.0;
		public double ScaleFactor = 1.0;
		public bool IsPrimed;
		public bool IsFadeEnabled;
		public bool IsPreviewing;
		public bool CanCommit = true;
		public SortOrder LoopModeSetting;
		public ThemeState PreviewFrame = new ThemeState();
		public string Caption;

		/// <summary>
		/// Weight and spread that the Text (head) and Number (tail) rows start from.
		/// </summary>
		public StyledItem HeadStop = new StyledItem { Category = ContentKind.Text, Weight = 1.0 };
		public StyledItem TailStop = new StyledItem { Category = ContentKind.Number, Weight = 1.0 };

		/// <summary>
		/// The frame shown now, and the item the element presents.
		/// </summary>
		public SelectionState CurrentFrame = new SelectionState();
		public ResultItem CurrentItem;

		/// <summary>
		/// The last request applied to this element.
		/// </summary>
		public SymbolNode AppliedState;

		protected Presentation()
		{
		}

		protected Presentation(FieldKind kind) : base(kind)
		{
		}

		public virtual void ApplyState(SymbolNode node)
		{
			AppliedState = node;
		}
	}
}
