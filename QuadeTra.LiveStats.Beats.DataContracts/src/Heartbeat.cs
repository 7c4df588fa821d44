using System;

namespace QuadeTra.LiveStats.Beats.DataContracts
{
    /// <summary>
    /// One beat of a source for a fixture: it tells the Beats API the source is alive until
    /// Timestamp plus Expiration.
    /// </summary>
    public class Heartbeat
    {
        public string FixtureId { get; set; }

        public NodeType NodeType { get; set; }

        public string SourceId { get; set; }

        public TimeSpan Expiration { get; set; }

        public DateTimeOffset Timestamp { get; set; }
    }
}
