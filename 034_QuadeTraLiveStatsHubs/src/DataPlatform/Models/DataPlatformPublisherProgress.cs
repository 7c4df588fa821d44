using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Models
{
    /// <summary>
    /// Represents the progress of a data platform publisher.
    /// </summary>
    [DataContract]
    public sealed record DataPlatformPublisherProgress
    {
        /// <summary>
        /// Gets the unique identifier of the fixture associated with the progress.
        /// </summary> 
        [DataMember(IsRequired = true, Name = "fixtureId")]
        public required string FixtureId { get; init; }

        /// <summary>
        /// Gets the last published message sequence number of a fixture. 
        /// </summary>
        [DataMember(IsRequired = true, Name = "lastPublishedMessageSequenceNo")]
        public required int LastPublishedMessageSequenceNo { get; init; }

        /// <summary>
        /// Gets the last registered message sequence number of a fixture.
        /// </summary>
        [DataMember(IsRequired = true, Name = "lastRegisteredMessageSequenceNo")]
        public required int LastRegisteredMessageSequenceNo { get; init; }
    }
}
