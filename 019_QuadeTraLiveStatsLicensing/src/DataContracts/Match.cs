/*
 * One match from a license's "matches" array, read by DataMember name. It holds ids, local and
 * international names, venue, start times, external id, stream key and images. Absent integers
 * stay 0 and absent strings stay null.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core.Serialization;

namespace QuadeTra.LiveStats.Licensing.DataContracts
{
    [DataContract]
    public class Match
    {
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "matchNumber")]
        public int MatchNumber { get; set; }

        [DataMember(Name = "matchName")]
        public string MatchName { get; set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        /// <summary>
        /// International variants sit beside each local name and code as independent strings;
        /// nothing here falls back from one to the other.
        /// </summary>
        [DataMember(Name = "competitionNameInternational")]
        public string CompetitionNameInternational { get; set; }

        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        /// <summary>
        /// MatchTime and MatchTimeUtc are separate JSON fields, each read by its own converter;
        /// nothing here derives one from the other. The attribute is fully qualified because this
        /// file has no Newtonsoft.Json using.
        /// </summary>
        [DataMember(Name = "matchTime")]
        [Newtonsoft.Json.JsonConverter(typeof(DateTimeConverter))]
        public DateTime MatchTime { get; set; }

        [DataMember(Name = "matchTimeUtc")]
        [Newtonsoft.Json.JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime MatchTimeUtc { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "streamKey")]
        public string StreamKey { get; set; }

        [DataMember(Name = "homeTeamName")]
        public string HomeTeamName { get; set; }

        [DataMember(Name = "homeTeamNameInternational")]
        public string HomeTeamNameInternational { get; set; }

        [DataMember(Name = "homeTeamCode")]
        public string HomeTeamCode { get; set; }

        [DataMember(Name = "homeTeamCodeInternational")]
        public string HomeTeamCodeInternational { get; set; }

        [DataMember(Name = "awayTeamName")]
        public string AwayTeamName { get; set; }

        [DataMember(Name = "awayTeamNameInternational")]
        public string AwayTeamNameInternational { get; set; }

        [DataMember(Name = "awayTeamCode")]
        public string AwayTeamCode { get; set; }

        [DataMember(Name = "awayTeamCodeInternational")]
        public string AwayTeamCodeInternational { get; set; }

        /// <summary>
        /// Null when the JSON has no images member.
        /// </summary>
        [DataMember(Name = "images")]
        public Image[] Images { get; set; }
    }
}
