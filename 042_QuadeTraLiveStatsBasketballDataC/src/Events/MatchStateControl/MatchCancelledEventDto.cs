/*
 * Marks a match cancellation and adds nothing beyond the inherited action id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl
{
    [DataContract]
    public sealed class MatchCancelledEventDto : MatchActionEventDto
    {
    }
}
