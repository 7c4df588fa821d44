/*
 * Records the outcome set for a sanction; the outcome is nullable, so this event may carry null as
 * well as a value.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionOutcomeSetEvent : VolleyballEvent
{
    [DataMember(Name = "sanctionOutcome")]
    public SanctionOutcome? SanctionOutcome { get; set; }

    public SanctionOutcomeSetEvent()
    {
    }

    public SanctionOutcomeSetEvent(SanctionOutcome? sanctionOutcome)
    {
        SanctionOutcome = sanctionOutcome;
    }
}
