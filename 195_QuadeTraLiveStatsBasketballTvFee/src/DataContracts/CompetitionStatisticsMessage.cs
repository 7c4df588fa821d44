/*
 * Competition-wide statistics message listing each team's stats and players.
 */
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [MessageType("competitionStatistics")]
    [DataContract]
    [KnownType(typeof(CompetitionStatisticsMessageTeam))]
    public class CompetitionStatisticsMessage : MessageBase
    {
        [DataMember(Name = "teams")]
        public CompetitionStatisticsMessageTeam[] Teams { get; set; }

        /// <summary>
        /// If Teams is null, the clone gets an empty array instead. Each team is deep-cloned.
        /// </summary>
        public CompetitionStatisticsMessage Clone()
        {
            var clone = (CompetitionStatisticsMessage) MemberwiseClone();
            clone.Teams = this.Teams?.Select(t => t.Clone()).ToArray() ?? new CompetitionStatisticsMessageTeam[0];
            return clone;
        }
    }
}
