/*
 * Declares a source of StateChanged notifications for a read model that derives from
 * AggregatedValueBase.
 */
using System;

namespace QuadeTra.LiveStats.Aggregation
{
    public interface IReadModelAggregator<TReadModel>
        where TReadModel : AggregatedValueBase
    {
        event EventHandler<ReadModelChangedEventArgs<TReadModel>> StateChanged;
    }
}
