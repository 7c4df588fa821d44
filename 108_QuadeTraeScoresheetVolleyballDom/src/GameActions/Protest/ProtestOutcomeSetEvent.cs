/*
 * Records the outcome decided for a protest.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Protest;

[DataContract]
public class ProtestOutcomeSetEvent : VolleyballEvent
{
    /// <summary>
    /// The serialized key is used exactly as written, capital first letter included, so anything
    /// reading it must match that spelling.
    /// </summary>
    [DataMember(Name = "ProtestOutcome")]
    public ProtestOutcome ProtestOutcome { get; set; }

    public ProtestOutcomeSetEvent()
    {
    }

    public ProtestOutcomeSetEvent(ProtestOutcome protestOutcome)
    {
        ProtestOutcome = protestOutcome;
    }
}
