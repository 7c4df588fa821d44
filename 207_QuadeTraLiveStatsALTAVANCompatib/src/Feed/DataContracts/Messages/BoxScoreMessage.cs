/*
 * Carries a match box score as a MessageBase tagged "boxscore", holding BoxScoreMessageTeam
 * entries under the "teams" key.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    [MessageType("boxscore")]
    public class BoxScoreMessage : MessageBase
    {
        [DataMember(Name = "teams")]
        public BoxScoreMessageTeam[] Teams { get; set; }
    }
}
