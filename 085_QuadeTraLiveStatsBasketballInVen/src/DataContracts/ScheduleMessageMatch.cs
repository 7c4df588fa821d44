using System;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    /// <summary>
    /// A match in the schedule.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ScheduleMessageCompetitor))]
    public class ScheduleMessageMatch
    {
        /// <summary>
        /// Unique identifier for the match.
        /// </summary>
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        /// <summary>
        /// User readable identifier for the match.
        /// </summary>
        [DataMember(Name = "matchNumber")]
        public int MatchNumber { get; set; }

        /// <summary>
        /// Time and timezone at the venue for the match.
        /// </summary>
        [DataMember(Name = "matchTime")]
        public string MatchTime { get; set; }

        /// <summary>
        /// ISO 8601 encoded UTC time for the match.
        /// </summary>
        [DataMember(Name = "matchTimeUTC")]
        public string MatchTimeUtc { get; set; }

        /// <summary>
        /// The type of match.
        /// </summary>
        [DataMember(Name = "matchType")]
        public MatchType MatchType { get; set; }

        /// <summary>
        /// The status of the match.
        /// </summary>
        [DataMember(Name = "matchStatus")]
        public ScheduleMessageMatchStatus MatchStatus { get; set; }

        /// <summary>
        /// A name for the match.
        /// </summary>
        [DataMember(Name = "matchName")]
        public string MatchName { get; set; }

        /// <summary>
        /// Pool number for the match.
        /// </summary>
        [DataMember(Name = "poolNumber")]
        public int PoolNumber { get; set; }

        /// <summary>
        /// The phase for the match.
        /// </summary>
        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }

        /// <summary>
        /// A generic number describing the order of the matches.
        /// </summary>
        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        /// <summary>
        /// A description of the round.
        /// </summary>
        [DataMember(Name = "roundDescription")]
        public string RoundDescription { get; set; }

        /// <summary>
        /// Id of the venue that the match is taking place.
        /// </summary>
        [DataMember(Name = "venueId")]
        public int VenueId { get; set; }

        /// <summary>
        /// Name of the venue that the match is taking place.
        /// </summary>
        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        /// <summary>
        /// Scheduled match competitors, defaults to empty array if unspecified.
        /// </summary>
        [DataMember(Name = "competitors")]
        public ScheduleMessageCompetitor[] Competitors { get; set; }

        /// <summary>
        /// Defaults keep strings non-null and enums at Unspecified, so a partly filled match still
        /// serializes cleanly.
        /// </summary>
        public ScheduleMessageMatch()
        {
            MatchTime = "";
            MatchTimeUtc = "";
            MatchType = MatchType.Unspecified;
            MatchStatus = ScheduleMessageMatchStatus.Unspecified;
            MatchName = "";
            PhaseName = "";
            // A string on the wire even though it orders matches; numeric sorting needs parsing
            // first.
            RoundNumber = "";
            RoundDescription = "";
            VenueName = "";
            // Empty rather than null, matching the documented default for Competitors.
            Competitors = Array.Empty<ScheduleMessageCompetitor>();
        }

        public ScheduleMessageMatch Clone()
        {
            var clone = (ScheduleMessageMatch) MemberwiseClone();
            // Null becomes empty, so a clone never has null Competitors; a null element inside
            // would throw.
            clone.Competitors = Competitors?.Select(c => c.Clone()).ToArray() ?? Array.Empty<ScheduleMessageCompetitor>();
            return clone;
        }
    }
}
