/*
 * Holds the core facts of one match: start times, name and number, phase, pool and round, type,
 * identifiers and venue flags. The local and UTC start times each go through their own converter
 * from the shared serialization library rather than default DateTime handling.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class Match
    {
        /// <summary>
        /// A converter attribute on the property applies to this property only and takes precedence
        /// over the default DateTime reading.
        /// </summary>
        [DataMember(Name = "matchTime")]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? MatchTime { get; set; }

        [DataMember(Name = "matchTimeUTC")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime? MatchTimeUtc { get; set; }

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

        /// <summary>
        /// RoundNumber is a string while MatchNumber and PoolNumber are ints, so non-numeric round
        /// labels are kept as given. Standing uses the same key and type.
        /// </summary>
        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        [DataMember(Name = "matchType")]
        public MatchType? MatchType { get; set; }

        [DataMember(Name = "twitterHashtag")]
        public string TwitterHashtag { get; set; }

        [DataMember(Name = "matchId")]
        public int? MatchId { get; set; }

        [DataMember(Name = "gsId")]
        public int? GsId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "atNeutralVenue")]
        public bool? AtNeutralVenue { get; set; }

        [DataMember(Name = "inConference")]
        public bool? InConference { get; set; }
    }
}
