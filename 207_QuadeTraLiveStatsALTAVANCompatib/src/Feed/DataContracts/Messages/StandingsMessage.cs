/*
 * Carries the standings table as an array of StandingsMessageStanding rows on top of MessageBase.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Runtime.Serialization;
    using InVenueFeed.DataContracts;

    [DataContract]
    public class StandingsMessage : MessageBase
    {
        [DataMember(Name = "standings")]
        public StandingsMessageStanding[] Standings { get; set; }
    }
}
