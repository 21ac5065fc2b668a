using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// What a schedule shows: its frame (turned to the orientation), the toolbar's items (Content), its
	/// timelines (the outline; the first is the root page that the rows' paths start from), whether it is
	/// being edited and the timeline being edited, and the ruler of its rows (marks, direction, offset,
	/// end colours and range).
	/// </summary>
	public class ScheduleModel
	{
		public Bounds Frame = new Bounds();
		public Orientation Orientation = Orientation.Vertical;
		public PanelSettings.ToolbarSpec Content = new PanelSettings.ToolbarSpec();
		public List<TimelineModel> Timelines = new List<TimelineModel>();
		public bool IsEditing;
		public TimelineModel ActiveTimeline;
		public List<double> RulerData = new List<double>();
		public Direction RulerDirection = Direction.Right;
		public double RulerOffset;
		public PointSpec RulerStart = new PointSpec();
		public PointSpec RulerEnd = new PointSpec();
		public double RulerMin;
		public double RulerMax = 100;

		// ExportTest: the schedule it is part of, its canvas and the region inset in it, its scale, whether it is
		// locked, its rate and the ratios it is split at, its start and end points, its group of headers and
		// sources, the elements and resources placed in its region.
		public ScheduleModel Parent;
		public Size CanvasSize = new Size();
		public Bounds Region = new Bounds();
		public double Scale = ScaleConstants.Normal;
		public bool IsLocked;
		public double Rate;
		public double HorizontalRatio;
		public double VerticalRatio;
		public PointSpec StartPoint;
		public PointSpec EndPoint;
		public GroupModel Group = new GroupModel();
		public List<ElementSource> Elements = new List<ElementSource>();
		public List<ResourceSource> Resources = new List<ResourceSource>();

		/// <summary>
		/// Turns the frame to the orientation: wider than high when horizontal, higher than wide when vertical.
		/// </summary>
		public void UpdateFrame(Orientation orientation)
		{
			Orientation = orientation;
			Size size = Frame.Size;
			if ((orientation == Orientation.Horizontal) != (size.Width >= size.Height))
				Frame.Size = new Size(size.Height, size.Width);
		}
	}
}
