/*
 * Holds one team's row in a standings table. It gives the team's local and international names and
 * codes, competitor id, round, match type, pool and phase, then its position, matches played, won,
 * lost and drawn, and standing points.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    public class StandingsMessageStanding
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        /// <summary>
        /// The wire name is teamNickname even though the property is spelled TeamNickame. Only the
        /// DataMember name appears in serialized output, so code must use the property name as it
        /// stands.
        /// </summary>
        [DataMember(Name = "teamNickname")]
        public string TeamNickame { get; set; }

        [DataMember(Name = "teamCode")]
        public string TeamCode { get; set; }

        [DataMember(Name = "teamNameInternational")]
        public string TeamNameInternational { get; set; }

        [DataMember(Name = "teamNicknameInternational")]
        public string TeamNicknameInternational { get; set; }

        [DataMember(Name = "teamCodeInternational")]
        public string TeamCodeInternational { get; set; }

        /// <summary>
        /// CompetitorId identifies the team here; unlike ScheduleMessageCompetitor, this row has no
        /// teamId member.
        /// </summary>
        [DataMember(Name = "competitorId")]
        public int CompetitorId { get; set; }

        /// <summary>
        /// RoundNumber is a string, as in ScheduleMessageMatch, and PoolNumber is an int.
        /// </summary>
        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        [DataMember(Name = "matchType")]
        public MatchType MatchType { get; set; }

        [DataMember(Name = "poolNumber")]
        public int PoolNumber { get; set; }

        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }

        /// <summary>
        /// Standing position within the pool
        /// </summary>
        [DataMember(Name = "position")]
        public int Position { get; set; }

        /// <summary>
        /// Number of matches played
        /// </summary>
        [DataMember(Name = "played")]
        public int Played { get; set; }

        /// <summary>
        /// Number of matches won
        /// </summary>
        [DataMember(Name = "won")]
        public int Won { get; set; }

        /// <summary>
        /// number of matches lost
        /// </summary>
        [DataMember(Name = "lost")]
        public int Lost { get; set; }

        /// <summary>
        /// Number of matches drawn
        /// </summary>
        [DataMember(Name = "drawn")]
        public int Drawn { get; set; }

        /// <summary>
        /// StandingPoints is a double, so fractional point totals survive serialization, unlike the
        /// integer match counts above.
        /// </summary>
        [DataMember(Name = "standingPoints")]
        public double StandingPoints { get; set; }
    }
}
