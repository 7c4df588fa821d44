/*
 * Carries win and loss counts under the same keys as CompetitionStatistics; Team uses it for
 * conference records.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class TeamStatistics : ITeamStatistics
    {
        [DataMember(Name = "sWins")]
        public int? Wins { get; set; }

        [DataMember(Name = "sLosses")]
        public int? Losses { get; set; }
    }
}
