/*
 * Shared envelope for basketball events: identifiers, fixture, source, game clocks, period, audit
 * data, tags, competitor and participants. The generic subclass adds a typed Attributes payload,
 * and each concrete event type fixes that payload type.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball
{
    public abstract class BasketballEvent
    {
        public string Version { get; set; }
        public EventSource Source { get; set; }
        public string CorrelationId { get; set; }
        public string Id { get; set; }
        public string InsertedBeforeEventId { get; set; }
        public string FixtureId { get; set; }
        public string EventType { get; set; }
        public TimeSpan? StartGameClock { get; set; }
        public TimeSpan? EndGameClock { get; set; }
        public Period Period { get; set; }
        public AuditFields Audit { get; set; }
        /// <summary>
        /// The null! initializer only silences nullable warnings; no dictionary is created, so Tags
        /// stays null until assigned.
        /// </summary>
        public Dictionary<string, string> Tags { get; set; } = null!;
        public Competitor Competitor { get; set; }
        public Participant[] Participants { get; set;  }
    }

    /// <summary>
    /// The constraint guarantees that every payload inherits IsCompleted.
    /// </summary>
    public abstract class BasketballEvent<TAttributes> : BasketballEvent where TAttributes : AttributesBase
    {
        public TAttributes Attributes { get; set; }
    }
}
