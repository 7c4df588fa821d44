/*
 * Carries a correlation id, fixture id and read model for StateChanged; RaiseStateChanged passes
 * the stored read model object itself, so handlers see later changes to it.
 */
using System;

namespace QuadeTra.LiveStats.Aggregation
{
    public sealed class ReadModelChangedEventArgs<TReadModel> : EventArgs where TReadModel : AggregatedValueBase
    {
        public Guid CorrelationId { get; }
        public string FixtureId { get; }
        public TReadModel ReadModel { get; }

        public ReadModelChangedEventArgs(Guid correlationId, string fixtureId, TReadModel readModel)
        {
            CorrelationId = correlationId;
            FixtureId = fixtureId;
            ReadModel = readModel;
        }
    }
}
