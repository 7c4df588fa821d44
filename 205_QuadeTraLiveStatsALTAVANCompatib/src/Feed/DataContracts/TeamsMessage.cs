/*
 * Wraps the teams of a match as TeamsMessageTeam records under the "teams" message type.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    [MessageType("teams")]
    public class TeamsMessage : MessageBase
    {
        [DataMember(Name = "teams")]
        public TeamsMessageTeam[] Teams { get; set; }
    }
}
