/*
 * One team's competition statistics: identity fields, team statistics and per-player statistics.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(CompetitionStatisticsMessageTeamPlayer))]
    [KnownType(typeof(CompetitionStatisticsMessageTeamStatistics))]
    public class CompetitionStatisticsMessageTeam
    {
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        [DataMember(Name = "teamId")]
        public int TeamId { get; set; }

        [DataMember(Name = "statistics")]
        public CompetitionStatisticsMessageTeamStatistics Statistics { get; set; }

        [DataMember(Name = "players")]
        public CompetitionStatisticsMessageTeamPlayer[] Players { get; set; }

        /// <summary>
        /// Unlike the message-level clone, this assumes Statistics and Players are non-null and
        /// throws otherwise. Each player is cloned on its own, so the copy shares no player
        /// objects.
        /// </summary>
        public CompetitionStatisticsMessageTeam Clone()
        {
            var clone = (CompetitionStatisticsMessageTeam) MemberwiseClone();
            clone.Statistics = this.Statistics.Clone();
            clone.Players = this.Players.Select(p => p.Clone()).ToArray();
            return clone;
        }
    }
}
