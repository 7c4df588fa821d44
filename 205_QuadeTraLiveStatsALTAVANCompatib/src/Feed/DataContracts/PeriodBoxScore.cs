using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Box score stats for a single period; consumers combine periods to build match totals.
    /// </summary>
    [DataContract]
    public class PeriodBoxScore : IIdentifiableByPeriod
    {
        /// <summary>
        /// Period number within its period type, so the pair is needed to identify a period
        /// uniquely.
        /// </summary>
        [DataMember(Name = "period")]
        public int PeriodNumber { get; set; }

        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }

        /// <summary>
        /// Player boxscore stats for the given period. Each member of the array with a given player number should be merged
        /// with the respected other members to form a total player boxscore across all the message's periods.
        /// </summary>
        [DataMember(Name = "players")]
        public BoxScoreMessagePlayerStats[] Players { get; set; }

        /// <summary>
        /// Team boxscore stats for the given period. Each team object should be merged with other team objects
        /// to form a total team boxscore
        /// </summary>
        [DataMember(Name = "team")]
        public BoxScoreMessageTeamStats Team { get; set; }
    }
}
