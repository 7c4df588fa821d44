using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Aggregation
{
    /// <summary>
    /// Carries the events replayed for one fixture during a bootstrap pass. Handlers set
    /// ShouldRebootstrap to ask for another pass.
    /// </summary>
    public class BootstrappingEventArgs<TEvent> : EventArgs
    {
        public string FixtureId { get; }

        public Guid CorrelationId { get; }

        public IReadOnlyCollection<TEvent> Events { get; }

        /// <summary>
        /// If set to true, the Subscriber service will iterate through the bootstrap method again and query clients again.
        /// </summary>
        public bool ShouldRebootstrap { get; set; }

        public BootstrappingEventArgs(string fixtureId, Guid correlationId, IReadOnlyCollection<TEvent> events)
        {
            FixtureId = fixtureId;
            
            // A null event list becomes an empty array, so handlers never see null Events.
            Events = events ?? new TEvent[0];
            CorrelationId = correlationId;
        }
    }
}
