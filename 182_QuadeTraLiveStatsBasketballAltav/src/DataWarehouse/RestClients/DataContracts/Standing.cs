/*
 * One row of Fixture.Standings: the team's names, nicknames and codes, competitor id, round, match
 * type, pool and phase, table position, games played, won, lost and drawn, and standing points.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts 
{
    [DataContract]
    public class Standing
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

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

        [DataMember(Name = "competitorId")]
        public int CompetitorId { get; set; }

        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        /// <summary>
        /// Unlike in Match and ScheduleMatch, MatchType and PoolNumber are not nullable here. An
        /// absent key gives the zero value, and a JSON null makes the whole read fail.
        /// </summary>
        [DataMember(Name = "matchType")]
        public MatchType MatchType { get; set; }

        [DataMember(Name = "poolNumber")]
        public int PoolNumber { get; set; }

        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }

        [DataMember(Name = "position")]
        public int Position { get; set; }

        /// <summary>
        /// Played, won, lost and drawn are stored as sent; nothing checks that won, lost and drawn
        /// add up to played.
        /// </summary>
        [DataMember(Name = "played")]
        public int Played { get; set; }

        [DataMember(Name = "won")]
        public int Won { get; set; }

        [DataMember(Name = "lost")]
        public int Lost { get; set; }

        [DataMember(Name = "drawn")]
        public int Drawn { get; set; }

        /// <summary>
        /// A double, so fractional standing points are kept.
        /// </summary>
        [DataMember(Name = "standingPoints")]
        public double StandingPoints { get; set; }
    }
}
