/*
 * Base for aggregates that stamp each published event with the fixture id, the current UTC time
 * and metadata from the ambient command context, then send it through the shared dispatcher. It
 * also hands out game action ids from a sequenced id provider.
 */
using System;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain
{
    public class AggregateBase
    {
        /// <summary>
        /// Evaluated on every access, so each event gets whatever id the provider returns at
        /// publish time.
        /// </summary>
        protected string Id => fixtureIdProvider.Invoke();

        private readonly Func<string> fixtureIdProvider;
        protected readonly EventDispatcher EventDispatcher;
        private readonly SequencedIdProvider sequencedIdProvider;

        public AggregateBase(Func<string> fixtureIdProvider, SequencedIdProvider sequencedIdProvider,
            EventDispatcher eventDispatcher)
        {
            this.fixtureIdProvider = fixtureIdProvider;
            this.sequencedIdProvider = sequencedIdProvider;
            EventDispatcher = eventDispatcher;
        }

        protected void PublishEvent(Event @event)
        {
            // Fixture id and aggregate id always carry the same value here.
            @event.FixtureId = Id;
            @event.AggregateId = Id;
            @event.UtcEventTime = DateTime.UtcNow;

            // Read on each publish, so the event records whatever command context is current at
            // that moment.
            var currentContext = CommandExecutionContext.Current;

            @event.Metadata = new()
            {
                CommandId = currentContext.CommandId,
                CorrelationId = currentContext.CorrelationId,
                UserId = currentContext.UserId
            };

            // The aggregate itself is passed as the sender alongside the event.
            EventDispatcher.Send(this, @event);
        }


        protected int GetNextGameActionId()
        {
            return sequencedIdProvider.MoveNext();
        }

        protected void UpdateIdIfGreater(int id)
        {
            sequencedIdProvider.UpdateIfGreater(id);
        }
    }
}
