/*
 * Edit of a match's early finish, giving the action id, the required game time and a required
 * free-text reason.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl
{
    [DataContract]
    public sealed class MatchEarlyFinishEditedEventDto : MatchActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public required GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "reason")]
        public required string Reason { get; set; }
    }
}
