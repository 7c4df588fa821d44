/*
 * Holds one match's schedule and classification data: local and UTC start times, name, number,
 * phase, pool, round, type, ids and venue flags. The two times are separate members, each read by
 * its own converter, and nothing here keeps them consistent with each other.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1
{
    [DataContract]
    public class Match
    {
        /// <summary>
        /// Non-nullable DateTime: if matchTime is absent it stays DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "matchTime")]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime MatchTime { get; set; }

        [DataMember(Name = "matchTimeUTC")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime MatchTimeUtc { get; set; }

        [DataMember(Name = "matchName")]
        public string MatchName { get; set; }

        [DataMember(Name = "matchNumber")]
        public int? MatchNumber { get; set; }

        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }

        [DataMember(Name = "poolNumber")]
        public int? PoolNumber { get; set; }

        [DataMember(Name = "roundDescription")]
        public string RoundDescription { get; set; }

        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        /// <summary>
        /// Nullable, so an omitted matchType stays null.
        /// </summary>
        [DataMember(Name = "matchType")]
        [JsonConverter(typeof(EnumSerializer))]
        public MatchType? MatchType { get; set; }

        [DataMember(Name = "twitterHashtag")]
        public string TwitterHashTag { get; set; }

        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// The JSON key is inConference, not the property name.
        /// </summary>
        [DataMember(Name = "inConference")]
        public bool IsConferenceGame { get; set; }

        [DataMember(Name = "atNeutralVenue")]
        public bool AtNeutralVenue { get; set; }

        /// <summary>
        /// Unlike matchType it is not nullable, so an omitted courtType leaves the enum's default
        /// value.
        /// </summary>
        [DataMember(Name = "courtType")]
        [JsonConverter(typeof(EnumSerializer))]
        public CourtType CourtType { get; set; }
    }
}
