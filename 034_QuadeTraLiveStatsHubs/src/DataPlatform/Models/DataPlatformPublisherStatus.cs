using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Models
{
    /// <summary>
    /// Represents the status of a data platform publisher.
    /// </summary>
    [DataContract]
    public sealed record DataPlatformPublisherStatus
    {
        /// <summary>
        /// Gets the unique identifier of the fixture associated with the status.
        /// </summary>
        [DataMember(IsRequired = true, Name = "fixtureId")]
        public required string FixtureId { get; init; }

        /// <summary>
        /// Gets the status of the data platform service connection associated with the status.
        /// </summary>
        [DataMember(IsRequired = true, Name = "status")]
        public required DataPlatformConnectionStatus Status { get; init; }
    }
}
