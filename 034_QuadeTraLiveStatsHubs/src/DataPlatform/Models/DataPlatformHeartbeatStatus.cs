using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Models
{
    /// <summary>
    /// Represents the heartbeat status of a data platform fixture.
    /// </summary>
    [DataContract]
    public sealed record DataPlatformHeartbeatStatus
    {
        /// <summary>
        /// Gets the unique identifier of the fixture associated with the heartbeat status.
        /// </summary>
        [DataMember(IsRequired = true, Name = "fixtureId")]
        public required string FixtureId { get; init; }

        /// <summary>
        /// Gets the current status of the data platform heartbeat.
        /// </summary>
        [DataMember(IsRequired = true, Name = "status")]
        public required DataPlatformConnectionStatus Status { get; init; }
    }
}
