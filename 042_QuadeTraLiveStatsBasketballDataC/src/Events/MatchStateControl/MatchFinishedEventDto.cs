/*
 * Normal match-finish event that carries only the inherited action id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl
{
    [DataContract]
    public sealed class MatchFinishedEventDto : MatchActionEventDto
    {
    }
}
