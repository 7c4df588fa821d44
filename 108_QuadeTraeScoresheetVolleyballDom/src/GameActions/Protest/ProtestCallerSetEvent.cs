/*
 * Records which team called a protest; unlike the added event the team here is not nullable, so a
 * caller is always stored.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Protest;

[DataContract]
public class ProtestCallerSetEvent : VolleyballEvent
{
    [DataMember(Name = "protestCallerTeamId")]
    public TeamId ProtestCallerTeamId { get; set; }

    public ProtestCallerSetEvent()
    {
    }

    public ProtestCallerSetEvent(TeamId protestCallerTeamId)
    {
        ProtestCallerTeamId = protestCallerTeamId;
    }
}
