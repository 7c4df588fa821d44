using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
    /// <summary>
    /// An official as sent to the feed, with a sport-specific type that is always serialized.
    /// </summary>
    [DataContract]
    public sealed class Official : Person
    {
        /// <summary>
        /// External reference to a hosted official id, this link the same official to multiple sports integrated with live service
        /// </summary>
        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        /// <summary>
        /// Sport specific official type enum value
        /// </summary>
        [DataMember(Name = "officialType")]
        public OfficialType OfficialType { get; set; }
    }
}
