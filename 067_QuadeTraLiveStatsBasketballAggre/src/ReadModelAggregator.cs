/*
 * Base for read-model aggregators fed by an event stream. Each new aggregated value is a fresh
 * TModel stamped with its fixture id, and all other behaviour is inherited from
 * ReadModelAggregatorBase.
 */
using AggregatedValueBase = QuadeTra.LiveStats.Aggregation.AggregatedValueBase;
using QuadeTra.LiveStats.Aggregation.V2;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

public abstract class ReadModelAggregator<TModel> : ReadModelAggregatorBase<TModel> where TModel : AggregatedValueBase, new()
{
    protected ReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber)
        : base(eventStreamSubscriber)
    {
    }

    protected override TModel CreateAggregatedValue(string fixtureId)
    {
        var aggregatedValue = new TModel();
        aggregatedValue.FixtureId = fixtureId;

        return aggregatedValue;
    }
}
