using System;

namespace DalraVel
{
	/// <summary>
	/// A row of a schedule: a timeline drawn in its style, scrolled sideways by an offset, with the events of its
	/// header, page, left and right panels, scroll and items (the parts that raise them come with ScheduleView).
	/// </summary>
	public class TimelineControl : ContainerFrame
	{
		public event EventHandler<EventArgs> HeaderChanged, PageChanged, LeftPanelChanged, RightPanelChanged, ScrollChanged, ItemsChanged;

		private TimelineModel timeline;
		private Effect style;

		public TimelineControl(TimelineModel timeline, Effect style, object context) : base(context)
		{
			this.timeline = timeline;
			this.style = style;
			DebugName = "row";
		}

		public TimelineModel Source
		{
			get { return timeline; }
		}

		public double ScrollOffset { get; private set; }

		public void Initialize()
		{
			SetBackgroundColor2(style.Fill.Color, style.Opacity);
		}

		public void SetScrollOffset(double offset)
		{
			ScrollOffset = offset;
		}
	}
}
