/*
 * Insertion event for a recovery action, holding the id of the injury it refers to.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Injury;

[DataContract]
public class PlayerRecoveryInsertedEvent : GameActionInsertedEvent
{
    [DataMember(Name = "injuryId")]
    public int InjuryId { get; set; }
}
