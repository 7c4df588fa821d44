/*
 * Carries the roster message under the "teams" message type: a message id and an array of
 * TeamsMessageTeam, each with detail, players and staff.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Runtime.Serialization;
    using InVenueFeed.DataContracts;
    using InVenueFeed.Serialization.Attributes;

    [DataContract]
    [MessageType("teams")]
    public class TeamsMessage : MessageBase
    {
        [DataMember(Name = "messageId")]
        public int MessageId { get; set; }

        [DataMember(Name = "teams")]
        public TeamsMessageTeam[] Teams { get; set; }
    }
}
