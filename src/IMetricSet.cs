/*
 * Getter-only set of eighteen statistic slots, Average through Span, each typed CyclicOption. Some
 * names overlap, such as Total and Sum or Average and Mean, and nothing declared here ties one
 * slot's value to another's, so each implementer decides how they relate.
 */
namespace DalraVel
{
    public interface IMetricSet
    {
        CyclicOption Average { get; }
        CyclicOption Minimum { get; }
        CyclicOption Maximum { get; }
        CyclicOption Total { get; }
        CyclicOption Median { get; }
        CyclicOption Variance { get; }
        CyclicOption StandardDeviation { get; }
        CyclicOption Sum { get; }
        CyclicOption Count { get; }
        CyclicOption Peak { get; }
        CyclicOption Floor { get; }
        CyclicOption Ceiling { get; }
        CyclicOption Range { get; }
        CyclicOption Mode { get; }
        CyclicOption Mean { get; }
        CyclicOption Spread { get; }
        CyclicOption Percentile { get; }
        CyclicOption Span { get; }

    }
}
