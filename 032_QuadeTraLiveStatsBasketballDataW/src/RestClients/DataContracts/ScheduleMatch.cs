/*
 * Maps one entry of the fixture's "matches" schedule list. Times stay as strings, and the enums go
 * through EnumSerializer.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class ScheduleMatch
    {
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "matchNumber")]
        public int? MatchNumber { get; set; }

        /// <summary>
        /// Both times are kept as raw text. Match, by contrast, parses its times with date
        /// converters.
        /// </summary>
        [DataMember(Name = "matchTime")]
        public string MatchTime { get; set; }

        [DataMember(Name = "matchTimeUTC")]
        public string MatchTimeUtc { get; set; }

        /// <summary>
        /// These are nullable enums, so EnumSerializer turns an unknown value into null rather than
        /// throwing.
        /// </summary>
        [DataMember(Name = "matchType")]
        [JsonConverter(typeof(EnumSerializer))]
        public MatchType? MatchType { get; set; }

        [DataMember(Name = "matchStatus")]
        [JsonConverter(typeof(EnumSerializer))]
        public MatchStatus? MatchStatus { get; set; }

        [DataMember(Name = "matchName")]
        public string MatchName { get; set; }

        [DataMember(Name = "poolNumber")]
        public int? PoolNumber { get; set; }

        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }

        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        [DataMember(Name = "roundDescription")]
        public string RoundDescription { get; set; }

        /// <summary>
        /// A nullable int is null when the key is missing, where a plain int would read as 0.
        /// </summary>
        [DataMember(Name = "venueId")]
        public int? VenueId { get; set; }

        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        /// <summary>
        /// Each competitor carries its own team id, score text and result fields.
        /// </summary>
        [DataMember(Name = "competitors")]
        public ScheduleMatchCompetitor[] Competitors { get; set; }
    }
}
