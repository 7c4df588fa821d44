using System.Collections.Generic;
using System;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Aggregation
{
    /// <summary>
    /// Parameters describing the event being raised by EventStreamSubscriber
    /// during the bootstrapping process.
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
        /// The events to be dispatched.
        /// </summary>
        public IReadOnlyCollection<Event> Events { get; }

        /// <summary>
        /// Should the client code restart the bootstrapping process.
        /// </summary>
        public bool ShouldRebootstrap { get; set; }

        /// <summary>
        /// A null event list becomes empty, so handlers can enumerate Events without a null check.
        /// </summary>
        public BootstrappingEventArgs(string fixtureId, Guid correlationId, IReadOnlyCollection<Event> events)
        {
            FixtureId = fixtureId;
            Events = events ?? Array.Empty<Event>();
            CorrelationId = correlationId;
        }
    }
}
