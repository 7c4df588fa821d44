/*
 * Holds a current view model next to its original copy as an aggregated value.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs
{
    using Aggregation;

    public class ViewModelAggregatedValueWrapper<T> : AggregatedValueBase
        where T : class
    {
        public T ViewModel { get; set; }

        public T OriginalViewModel { get; set; }
    }
}
