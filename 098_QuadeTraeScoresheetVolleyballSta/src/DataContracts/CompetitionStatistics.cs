/*
 * Carries a team's win and loss counts for the competition, read from the sWins and sLosses keys.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class CompetitionStatistics : ITeamStatistics
    {
        [DataMember(Name = "sWins")]
        public int? Wins { get; set; }

        [DataMember(Name = "sLosses")]
        public int? Losses { get; set; }
    }
}
