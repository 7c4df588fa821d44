/*
 * One entry of Fixture.ScheduledMatches: id and number, times, type, status, name, pool, phase and
 * round, venue, and the competing teams.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts 
{
    [DataContract]
    public class ScheduleMatch
    {
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "matchNumber")]
        public int? MatchNumber { get; set; }

        /// <summary>
        /// Times are plain strings with no converter, so they are neither parsed nor validated when
        /// the fixture is read.
        /// </summary>
        [DataMember(Name = "matchTime")]
        public string MatchTime { get; set; }

        [DataMember(Name = "matchTimeUTC")]
        public string MatchTimeUtc { get; set; }
        
        [DataMember(Name = "matchType")]
        public MatchType? MatchType { get; set; }

        /// <summary>
        /// Nullable enum that stays null when absent; StringEnumConverter in the read settings
        /// accepts the status by name.
        /// </summary>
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
        /// Null if the key is absent. The array length follows the JSON, so no fixed number of
        /// competitors is assumed.
        /// </summary>
        [DataMember(Name = "competitors")]
        public ScheduleMatchCompetitor[] Competitors { get; set; }
    }
}
