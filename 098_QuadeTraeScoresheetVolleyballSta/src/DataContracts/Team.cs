/*
 * Describes one side in a fixture: its number, details, competition and conference records, player
 * roster and staff list.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class Team
    {
        [DataMember(Name = "teamNumber")]
        public int? TeamNumber { get; set; }

        [DataMember(Name = "details")]
        public TeamDetails Details { get; set; }

        [DataMember(Name = "competitionStatistics")]
        public CompetitionStatistics CompetitionStatistics { get; set; }

        /// <summary>
        /// Competition and conference records use two classes with identical fields, both
        /// implementing ITeamStatistics.
        /// </summary>
        [DataMember(Name = "conferenceStatistics")]
        public TeamStatistics ConferenceStatistics { get; set; }

        [DataMember(Name = "players")]
        public Player[] Players { get; set; }

        [DataMember(Name = "staff")]
        public TeamStaff[] Staff { get; set; }
    }
}
