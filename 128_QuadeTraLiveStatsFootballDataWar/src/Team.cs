/*
 * One side in the fixture: team number, details, statistics, players and staff. Competition
 * figures use the full CompetitionStatistics, while conference figures use the smaller
 * TeamStatistics. Both expose wins, losses and draws through ITeamStatistics.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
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

        [DataMember(Name = "conferenceStatistics")]
        public TeamStatistics ConferenceStatistics { get; set; }

        [DataMember(Name = "players")]
        public Player[] Players { get; set; }

        [DataMember(Name = "staff")]
        public TeamStaff[]  Staff { get; set; }

        [DataMember(Name = "gsId")]
        public int? GsId { get; set; }
    }
}
