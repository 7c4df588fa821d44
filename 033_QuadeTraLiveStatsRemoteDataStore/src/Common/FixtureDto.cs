using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common
{
    /// <summary>
    /// Represents a match fixture.
    /// </summary>
    [DataContract]
    public sealed record FixtureDto
    {
        /// <summary>
        /// Gets or sets the fixture identifier.
        /// </summary>
        [DataMember(Name = "fixtureId")]
        [JsonPropertyName("fixtureId")]
        public string FixtureId { get; set; }

        /// <summary>
        /// Gets or sets the UTC time at which the fixture was locked.
        /// </summary>
        [DataMember(Name = "lockedUtcTime")]
        [JsonPropertyName("lockedUtcTime")]
        public DateTime? LockedUtcTime { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the game associated with
        /// the fixture was finalized.
        /// </summary>
        [DataMember(Name = "isGameFinalized")]
        [JsonPropertyName("isGameFinalized")]
        public bool IsGameFinalized { get; set; }

        /// <summary>
        /// Gets or sets the total number of events.
        /// </summary>
        [DataMember(Name = "eventCount")]
        [JsonPropertyName("eventCount")]
        public int EventCount { get; set; }

        /// <summary>
        /// Gets or sets the fixture metadata.
        /// </summary>
        [DataMember(Name = "metadata")]
        [JsonPropertyName("metadata")]
        public string Metadata { get; set; }

        /// <summary>
        /// Gets or sets the UTC time at which the fixture was last updated.
        /// </summary>
        [DataMember(Name = "lastUpdatedTimeUtc")]
        [JsonPropertyName("lastUpdatedTimeUtc")]
        public DateTime LastUpdatedTimeUtc { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the fixture is locked.
        /// </summary>
        [DataMember(Name = "isFixtureLocked")]
        [JsonPropertyName("isFixtureLocked")]
        public bool IsFixtureLocked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the fixture was locked by
        /// the current <c>X-Auth-Key</c> value.
        /// </summary>
        [DataMember(Name = "isFixtureLockedByGivenKey")]
        [JsonPropertyName("isFixtureLockedByGivenKey")]
        public bool IsFixtureLockedByGivenKey { get; set; }
    }
}
