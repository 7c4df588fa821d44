/*
 * Wraps the rows of a standings table as StandingsMessageStanding records under the "standings"
 * message type.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    [MessageType("standings")]
    public class StandingsMessage : MessageBase
    {
        [DataMember(Name = "standings")]
        public StandingsMessageStanding[] Standings { get; set; }
    }
}
