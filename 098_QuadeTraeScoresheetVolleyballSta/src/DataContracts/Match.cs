/*
 * Describes one match: its scheduled times, name, number, identifiers and venue and conference
 * flags, with the two times read through separate converters.
 */
using QuadeTra.LiveStats.Core.Serialization;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class Match
    {
        /// <summary>
        /// The local and UTC time keys are parsed by different converters from the shared
        /// serialization library, so a change to one converter does not touch the other field.
        /// </summary>
        [DataMember(Name = "matchTime")]
        [JsonConverter(typeof(DateTimeConverter))]
        public System.DateTime? MatchTime { get; set; }

        [DataMember(Name = "matchTimeUTC")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public System.DateTime? MatchTimeUtc { get; set; }

        [DataMember(Name = "matchName")]
        public string MatchName { get; set; }

        [DataMember(Name = "matchNumber")]
        public int? MatchNumber { get; set; }

        [DataMember(Name = "matchId")]
        public int? MatchId { get; set; }

        [DataMember(Name = "gsId")]
        public int? GsId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Nullable flags stay null when the key is absent, which keeps unknown apart from false.
        /// </summary>
        [DataMember(Name = "atNeutralVenue")]
        public bool? AtNeutralVenue { get; set; }

        [DataMember(Name = "inConference")]
        public bool? InConference { get; set; }

        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }
    }
}
