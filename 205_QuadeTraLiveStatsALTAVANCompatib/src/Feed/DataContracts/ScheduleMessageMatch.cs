/*
 * Describes one match in a schedule: its id, number, local and UTC times, type, status, name,
 * pool, phase, round, venue and the competing teams.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    public class ScheduleMessageMatch
    {
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "matchNumber")]
        public int MatchNumber { get; set; }

        /// <summary>
        /// Both times are kept as strings and are never parsed here. MatchTimeUtc maps to the wire
        /// name matchTimeUTC.
        /// </summary>
        [DataMember(Name = "matchTime")]
        public string MatchTime { get; set; }

        [DataMember(Name = "matchTimeUTC")]
        public string MatchTimeUtc { get; set; }

        [DataMember(Name = "matchType")]
        public MatchType MatchType { get; set; }

        [DataMember(Name = "matchStatus")]
        public ScheduleMessageMatchStatus MatchStatus { get; set; }

        [DataMember(Name = "matchName")]
        public string MatchName { get; set; }

        [DataMember(Name = "poolNumber")]
        public int PoolNumber { get; set; }

        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }

        /// <summary>
        /// RoundNumber is a string, while PoolNumber is an int.
        /// </summary>
        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        [DataMember(Name = "roundDescription")]
        public string RoundDescription { get; set; }

        [DataMember(Name = "venueId")]
        public int VenueId { get; set; }

        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        /// <summary>
        /// Each competitor is a ScheduleMessageCompetitor. The array stays null when the field is
        /// missing on input.
        /// </summary>
        [DataMember(Name = "competitors")]
        public ScheduleMessageCompetitor[] Competitors { get; set; }
    }
}
