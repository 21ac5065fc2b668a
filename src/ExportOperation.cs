using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// An export of a schedule's timelines, which TypeMapFactory creates.
	/// </summary>
	public class ExportOperation
	{
		// ExportTest: exports a schedule's timelines of a kind; the operation keeps the kind and a copy of the list.
		public EffectKind Kind;
		public List<TimelineModel> Timelines = new List<TimelineModel>();

		public Task ExportAsync(EffectKind kind, List<TimelineModel> timelines)
		{
			Kind = kind;
			Timelines = new List<TimelineModel>(timelines);
			return Task.CompletedTask;
		}
	}
}
