using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The model of a schedule.
	/// </summary>
	public class ScheduleModel
	{
		// ExportTest: the schedule it is part of, its canvas and the region inset in it, its scale, whether it is
		// locked, its rate and the ratios it is split at, its start and end points, its group of headers and
		// sources, the elements and resources placed in its region, and its timelines.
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
		public List<TimelineModel> Timelines = new List<TimelineModel>();
	}
}
