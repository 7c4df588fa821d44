/*
 * Early match finish with the same shape as the edit event: action id, required game time and
 * required reason string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl
{
    [DataContract]
    public sealed class MatchEarlyFinishedEventDto : MatchActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public required GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "reason")]
        public required string Reason { get; set; }
    }
}
