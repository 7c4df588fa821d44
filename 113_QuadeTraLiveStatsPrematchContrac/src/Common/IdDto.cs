using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common
{
    /// <summary>
    /// Represents the list of IDs assigned to objects.
    /// </summary>
    [DataContract]
    public sealed record IdDto
    {
        /// <summary>
        /// The QuadeTra ID.
        /// </summary>
        [DataMember(Name = "quadeTraId")]
        [JsonPropertyName("quadeTraId")]
        public required long? QuadeTraId { get;  init;}

        /// <summary>
        /// The StatsEngine unique ID, a numerical ID we use to track data in StatsEngine.
        /// </summary>
        [DataMember(Name = "statsEngineId")]
        [JsonPropertyName("statsEngineId")]
        public required long? StatsEngineId { get;  init;}

        /// <summary>
        /// The external ID that comes thru from the data vendor (in this case Stats Incorporated). This is an alphanumeric string.
        /// </summary>
        [DataMember(Name = "statsEngineExternalId")]
        [JsonPropertyName("statsEngineExternalId")]
        public required string StatsEngineExternalId { get;  init;}
    }
}
