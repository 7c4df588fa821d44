/*
 * Base class for the compatibility aggregators: it adds a public GetValue that hands callers the
 * per-fixture read model kept by the shared V2 aggregator base.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators
{
    using QuadeTra.LiveStats.Aggregation;
    using QuadeTra.LiveStats.Aggregation.V2;

    public abstract class AggregatorBase<TReadModel> : Aggregation.V2.ReadModelAggregatorBase<TReadModel> where TReadModel : AggregatedValueBase
    {
        protected AggregatorBase(Aggregation.V2.IEventStreamSubscriber eventStreamSubscriber) : base(eventStreamSubscriber)
        {
        }

        /// <summary>
        /// Never returns null for an unknown fixture: a new default read model is created and kept
        /// by the base class.
        /// </summary>
        public virtual TReadModel GetValue(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId);
        }
    }
}
