/*
 * Match-completion event that carries the action id and a required count of flagged actions,
 * serialized as "flaggedActionsCount".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl
{
    [DataContract]
    public sealed class MatchCompletedEventDto : MatchActionEventDto
    {
        [DataMember(Name = "flaggedActionsCount")]
        public required int FlaggedActionsCount { get; set; }
    }
}
