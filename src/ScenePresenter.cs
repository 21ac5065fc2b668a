using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// What presents a schedule (ScheduleView's owner), a scene renderer with a schedule model: it finds its
	/// pages, selects and enlarges its timelines and sets the one being edited. RenderBenchmark makes one for a
	/// scene's wrapper in the test host; its wrapper is the renderer's Styles, and disposing it lets the wrapper go.
	/// </summary>
	public class ScenePresenter : SceneRenderer, System.IDisposable
	{
		public ScheduleModel Model = new ScheduleModel();
		public TimelineModel Enlarged;

		public ScenePresenter(object context) : base(context)
		{
		}

		public ScenePresenter(RenderWrapper renderer, HostContext host) : base(renderer, host)
		{
		}

		public TimelineModel Find(string key)
		{
			foreach (TimelineModel top in Model.Timelines)
				for (TimelineModel node = top; node != null; node = node.GetNext(true))
					if (node.Key == key)
						return node;
			return null;
		}

		public PageModel FindPage(string key)
		{
			return Find(key) as PageModel;
		}

		/// <summary>
		/// Marks or unmarks the timeline and everything below it.
		/// </summary>
		public TimelineModel SelectTimeline(string key)
		{
			TimelineModel timeline = Find(key);
			bool selected = !timeline.IsSelected;
			for (TimelineModel node = timeline; node != null && (node == timeline || node.Level > timeline.Level); node = node.GetNext(true))
				node.IsSelected = selected;
			return timeline;
		}

		/// <summary>
		/// Makes the timeline the one being edited and hands back the one that was.
		/// </summary>
		public TimelineModel SetActiveTimeline(TimelineModel timeline)
		{
			TimelineModel previous = Model.ActiveTimeline;
			Model.ActiveTimeline = timeline;
			return previous;
		}

		/// <summary>
		/// Enlarges the timeline, or shrinks it back when it is the one enlarged; true once it is back.
		/// </summary>
		public Task<bool> ToggleEnlargementAsync(TimelineModel timeline, string anchor)
		{
			Enlarged = Enlarged == timeline ? null : timeline;
			return Task.FromResult(Enlarged == null);
		}
	}
}
