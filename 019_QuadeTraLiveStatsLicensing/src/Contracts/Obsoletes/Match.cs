/*
 * Obsolete description of one licensed match, bound by DataContract member names. ToModelMatch
 * copies each field into Models.Match: MatchId becomes StatsEngineId, ExternalId becomes
 * StatsEngineExternalId and MatchNumber becomes Number.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Licensing.Contracts.Obsoletes
{
    [DataContract]
    public class Match
    {
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "matchNumber")]
        public int MatchNumber { get; set; }

        [DataMember(Name = "matchName")]
        public string? MatchName { get; set; }

        [DataMember(Name = "competitionName")]
        public string? CompetitionName { get; set; }

        [DataMember(Name = "competitionNameInternational")]
        public string? CompetitionNameInternational { get; set; }

        [DataMember(Name = "venueName")]
        public string? VenueName { get; set; }

        /// <summary>
        /// MatchTime and MatchTimeUtc are read with different converters. ToModelMatch later passes
        /// only MatchTimeUtc through ToUtcKind and copies MatchTime unchanged.
        /// </summary>
        [DataMember(Name = "matchTime")]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime MatchTime { get; set; }

        [DataMember(Name = "matchTimeUtc")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime MatchTimeUtc { get; set; }
        
        [DataMember(Name = "externalId")]
        public string? ExternalId { get; set; }
        
        /// <summary>
        /// StreamKey is carried into the model match unchanged.
        /// </summary>
        [DataMember(Name = "streamKey")]
        public string? StreamKey { get; set; }

        [DataMember(Name = "homeTeamName")]
        public string? HomeTeamName { get; set; }

        /// <summary>
        /// Each name and code has an International variant beside it, and the mapping copies each
        /// one to its model counterpart of the same name.
        /// </summary>
        [DataMember(Name = "homeTeamNameInternational")]
        public string? HomeTeamNameInternational { get; set; }

        [DataMember(Name = "homeTeamCode")]
        public string? HomeTeamCode { get; set; }

        [DataMember(Name = "homeTeamCodeInternational")]
        public string? HomeTeamCodeInternational { get; set; }

        [DataMember(Name = "awayTeamName")]
        public string? AwayTeamName { get; set; }

        [DataMember(Name = "awayTeamNameInternational")]
        public string? AwayTeamNameInternational { get; set; }

        [DataMember(Name = "awayTeamCode")]
        public string? AwayTeamCode { get; set; }

        [DataMember(Name = "awayTeamCodeInternational")]
        public string? AwayTeamCodeInternational { get; set; }

        /// <summary>
        /// Each image carries a category (Header, Footer or Unspecified) and a flag that locks it
        /// to that position.
        /// </summary>
        [DataMember(Name = "images")]
        public Image[]? Images { get; set; }
    }
}
