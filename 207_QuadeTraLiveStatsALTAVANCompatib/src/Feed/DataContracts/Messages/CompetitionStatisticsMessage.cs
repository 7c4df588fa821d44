/*
 * Carries competition statistics as a MessageBase holding CompetitionStatisticsMessageTeam entries
 * under "teams"; unlike the action and box-score messages, it has no MessageType attribute.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    public class CompetitionStatisticsMessage : MessageBase
    {
        [DataMember(Name = "teams")]
        public CompetitionStatisticsMessageTeam[] Teams { get; set; }
    }
}
