using System;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Aggregation.V2
{
    /// <summary>
    /// Carries a single event for one fixture, with the correlation id of its run.
    /// </summary>
    public sealed class BootstrappingEventArgs : EventArgs
    {
        /// <summary>
        /// FixtureId of the fixture.
        /// </summary>
        public string FixtureId { get; }

        /// <summary>
        /// The correlation ID.
        /// </summary>
        public Guid CorrelationId { get; }

        /// <summary>
        /// The event to be dispatched.
        /// </summary>
        public Event Event { get; }


        public BootstrappingEventArgs(string fixtureId, Guid correlationId, Event @event)
        {
            FixtureId = fixtureId;
            Event = @event;
            CorrelationId = correlationId;
        }
    }
}
