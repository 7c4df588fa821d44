/*
 * Team-level competition statistics with no fields beyond the shared base, so a shallow clone
 * copies all of it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public class CompetitionStatisticsMessageTeamStatistics : CompetitionStatisticsMessageStatistics
    {
        public CompetitionStatisticsMessageTeamStatistics Clone()
        {
            return (CompetitionStatisticsMessageTeamStatistics)MemberwiseClone();
        }
    }
}
