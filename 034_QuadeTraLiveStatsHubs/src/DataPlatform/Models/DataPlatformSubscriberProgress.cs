using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Models
{
    /// <summary>
    /// Represents the progress of a data platform subscriber.
    /// </summary>
    [DataContract]
    public sealed record DataPlatformSubscriberProgress
    {
        /// <summary>
        /// Gets the unique identifier of the fixture associated with the progress.
        /// </summary>
        [DataMember(IsRequired = true, Name = "fixtureId")]
        public required string FixtureId { get; init; }

        /// <summary>
        /// Gets the number of subscribed messages.
        /// </summary>
        [DataMember(IsRequired = true, Name = "subscribedMessagesCount")]
        public required int SubscribedMessagesCount { get; init; }
    }
}
