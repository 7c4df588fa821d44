/*
 * Edit event carrying the injury id that a recovery action refers to.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Injury;

[DataContract]
public class PlayerRecoveryEditedEvent : GameActionEditEvent
{
    [DataMember(Name = "injuryId")]
    public int InjuryId { get; set; }
}
