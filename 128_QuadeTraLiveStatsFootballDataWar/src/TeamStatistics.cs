/*
 * Minimal statistics with only wins, losses and draws. The keys match CompetitionStatistics, so
 * both types satisfy ITeamStatistics the same way.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class TeamStatistics : ITeamStatistics
    {
        [DataMember(Name = "sWins")]
        public int? Wins { get; set; }

        [DataMember(Name = "sLosses")]
        public int? Losses { get; set; }

        [DataMember(Name = "sDraws")]
        public int? Draws { get; set; }
    }
}
