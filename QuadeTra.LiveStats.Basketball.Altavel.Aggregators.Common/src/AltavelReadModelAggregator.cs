using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common
{
    /// <summary>
    /// Base of the ALTAVEL read models: one value per fixture, created on first use and bound to
    /// its fixture, fed by the event stream through the dispatcher of the aggregation base.
    /// </summary>
    public abstract class AltavelReadModelAggregator<TModel> : ReadModelAggregatorBase<TModel>
        where TModel : AggregatedValueBase, new()
    {
        protected AltavelReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber)
            : base(eventStreamSubscriber)
        {
        }

        protected override TModel CreateAggregatedValue(string fixtureId)
        {
            return new TModel { FixtureId = fixtureId };
        }
    }
}
