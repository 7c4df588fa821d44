/*
 * Registration event for a recovery, linked to an injury through that injury action's integer id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Injury;

[DataContract]
public class PlayerRecoveredEvent : GameActionRegistrationEvent
{
    [DataMember(Name = "injuryId")]
    public int InjuryId { get; set; }
}
