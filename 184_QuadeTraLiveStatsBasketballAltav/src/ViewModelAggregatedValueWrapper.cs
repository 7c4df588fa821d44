using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs
{
    /// <summary>
    /// A helper class that provides a wrapper for the View Model with an additional information used by aggregation
    /// </summary>
    /// <typeparam name="T">A type of View Model to wrap</typeparam>
    public class ViewModelAggregatedValueWrapper<T> : AggregatedValueBase
        where T : class, new()
    {
        /// <summary>
        /// Gets or Sets the View Model used to produce a UI output
        /// </summary>
        public T ViewModel { get; set; }

        /// <summary>
        /// Gets or Sets the View Model of the previous state
        /// </summary>
        public T OriginalViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelAggregatedValueWrapper"/> class.
        /// </summary>
        public ViewModelAggregatedValueWrapper()
        {
            // Starts with an empty view model; OriginalViewModel stays null until set.
            this.ViewModel = new T();
        }
    }
}
