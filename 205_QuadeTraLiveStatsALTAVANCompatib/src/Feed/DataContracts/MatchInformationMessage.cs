/*
 * Data contracts for the "matchInformation" feed message, which carries the venue and the match
 * details as two nested objects. The two flags are read and written through BooleanJsonConverter
 * under Json.NET, while their DataMember names still set the field names.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

using Newtonsoft.Json;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Match details: ids, start time and venue.
    /// </summary>
    [DataContract]
    [MessageType("matchInformation")]
    public class MatchInformationMessage : MessageBase
    {
        [DataMember(Name = "venue")]
        public MatchInformationMessageVenue Venue { get; set; }

        [DataMember(Name = "match")]
        public MatchInformationMessageMatch Match { get; set; }
    }

    [DataContract]
    public class MatchInformationMessageMatch
    {
        /// <summary>
        /// The match time is kept as a string. No parsing or format is applied here.
        /// </summary>
        [DataMember(Name = "matchTime")]
        public string MatchTime { get; set; }

        [DataMember(Name = "matchNumber")]
        public int MatchNumber { get; set; }

        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Json.NET handles this value through BooleanJsonConverter instead of its default boolean
        /// handling.
        /// </summary>
        [DataMember(Name = "inConference")]
        [JsonConverter(typeof(BooleanJsonConverter))]
        public bool InConference { get; set; }
    }

    [DataContract]
    public class MatchInformationMessageVenue
    {
        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        /// <summary>
        /// Uses the same converter as InConference, so both flags share one wire representation.
        /// </summary>
        [DataMember(Name = "isNeutralVenue")]
        [JsonConverter(typeof(BooleanJsonConverter))]
        public bool IsNeutralVenue { get; set; }
    }
}
