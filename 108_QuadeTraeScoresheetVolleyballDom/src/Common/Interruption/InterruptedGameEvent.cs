/*
 * Records that the game was interrupted; the interruption type is nullable, so the event can be
 * raised without saying which kind.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.Interruption;

[DataContract]
public class InterruptedGameEvent : VolleyballEvent
{
    [DataMember(Name = "interruptionType")]
    public InterruptionType? InterruptionType { get; set; }
    
    public InterruptedGameEvent() { }

    public InterruptedGameEvent(InterruptionType? type)
    {
        InterruptionType = type;
    }
}
