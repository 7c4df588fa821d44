/*
 * Describes the match itself inside MatchInformation: local and UTC start times, its name and
 * number, phase, pool and round placement, type, hashtag and ids. Its two time fields are parsed
 * by dedicated converters. ScheduleMatch, by contrast, keeps the same keys as raw strings.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class Match
    {
        [DataMember(Name = "matchTime")]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime MatchTime { get; set; }

        /// <summary>
        /// Read through UtcDateTimeConverter rather than DateTimeConverter. Each time property is
        /// filled only from its own JSON key, so neither value is derived from the other.
        /// </summary>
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

        [DataMember(Name = "matchType")]
        public MatchType? MatchType { get; set; }

        [DataMember(Name = "twitterHashtag")]
        public string TwitterHashtag { get; set; }

        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }
    }
}
