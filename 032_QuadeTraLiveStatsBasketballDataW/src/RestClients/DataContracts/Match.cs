using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    /// <summary>
    /// Details of the match being covered.
    /// </summary>
    [DataContract]
    public class Match
    {
        /// <summary>
        /// Actual match time in relation to the stadium location
        /// </summary>
        [DataMember(Name = "matchTime")]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime MatchTime { get; set; }

        /// <summary>
        /// Actual match time (in UTC format) in relation to actual stadium location
        /// </summary>
        [DataMember(Name = "matchTimeUTC")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime MatchTimeUtc { get; set; }

        /// <summary>
        /// Name of the match
        /// </summary>
        [DataMember(Name = "matchName")]
        public string MatchName { get; set; }

        /// <summary>
        /// Number of the match, unique within a fixture
        /// </summary>
        [DataMember(Name = "matchNumber")]
        public int? MatchNumber { get; set; }

        /// <summary>
        /// PhaseName, PoolNumber and RoundNumber appear in ScheduleMatch and Standing as well,
        /// where RoundNumber is also a string.
        /// </summary>
        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }

        [DataMember(Name = "poolNumber")]
        public int? PoolNumber { get; set; }

        [DataMember(Name = "roundDescription")]
        public string RoundDescription { get; set; }

        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        /// <summary>
        /// Type of match
        /// </summary>
        [DataMember(Name = "matchType")]
        [JsonConverter(typeof(EnumSerializer))]
        public MatchType? MatchType { get; set; }

        /// <summary>
        /// Twitter Hashtag for a match
        /// </summary>
        [DataMember(Name = "twitterHashtag")]
        public string TwitterHashTag { get; set; }

        /// <summary>
        /// Unique id of a given match
        /// </summary>
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        /// <summary>
        /// Unique id of a given match
        /// </summary>
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }


        /// <summary>
        /// Maps from "inConference"; a missing value reads as false.
        /// </summary>
        [DataMember(Name = "inConference")]
        public bool IsConferenceGame { get; set; }

        /// <summary>
        /// A missing value reads as false.
        /// </summary>
        [DataMember(Name = "atNeutralVenue")]
        public bool AtNeutralVenue { get; set; }

        /// <summary>
        /// Non-nullable, unlike the other enums here, so an unknown or missing court type becomes
        /// the first CourtType member rather than null.
        /// </summary>
        [DataMember(Name = "courtType")]
        [JsonConverter(typeof(EnumSerializer))]
        public CourtType CourtType { get; set; }
    }
}
