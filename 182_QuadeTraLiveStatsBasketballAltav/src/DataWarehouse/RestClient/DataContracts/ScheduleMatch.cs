/*
 * Represents one scheduled match: its identifiers, local and UTC times as raw strings, type and
 * status, pool, phase and round placement, venue, and competing teams. Nullable members stay null
 * when the reply omits them, instead of falling back to a default.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class ScheduleMatch
    {
        /// <summary>
        /// MatchId is the only non-nullable number here, so a missing matchId deserializes to 0.
        /// </summary>
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "matchNumber")]
        public int? MatchNumber { get; set; }

        /// <summary>
        /// Both times are kept as unparsed strings, so callers must parse and interpret them.
        /// </summary>
        [DataMember(Name = "matchTime")]
        public string MatchTime { get; set; }

        [DataMember(Name = "matchTimeUTC")]
        public string MatchTimeUtc { get; set; }

        /// <summary>
        /// MatchType and MatchStatus are nullable, so an absent value stays null rather than
        /// becoming Regular or Scheduled.
        /// </summary>
        [DataMember(Name = "matchType")]
        public MatchType? MatchType { get; set; }

        [DataMember(Name = "matchStatus")]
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

        [DataMember(Name = "venueId")]
        public int? VenueId { get; set; }

        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        /// <summary>
        /// Each element describes one team in the match.
        /// </summary>
        [DataMember(Name = "competitors")]
        public ScheduleMatchCompetitor[] Competitors { get; set; }
    }
}
