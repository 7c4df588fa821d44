/*
 * Records who receives a sanction: a SanctionFor value plus an optional player id. The id is
 * nullable and stays null when no player is named or the empty constructor is used.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionReceiverSetEvent : VolleyballEvent
{
    [DataMember(Name = "sanctionFor")]
    public SanctionFor SanctionFor { get; set; }

    [DataMember(Name = "sanctionedPlayerId")]
    public long? SanctionedPlayerId { get; set; }

    public SanctionReceiverSetEvent()
    {
    }

    public SanctionReceiverSetEvent(SanctionFor sanctionFor, long? sanctionedPlayerId)
    {
        SanctionFor = sanctionFor;
        SanctionedPlayerId = sanctionedPlayerId;
    }
}
