using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Names the scorer of an existing goal; the scorer's team is sent apart, so an own goal can be told.
/// </summary>
[DataContract]
public class AllocateGoalToPlayerCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "scorerTeamId", IsRequired = true)]
    public TeamId ScorerTeamId { get; set; }

    [DataMember(Name = "scorerPlayerId", IsRequired = false)]
    public int? ScorerPlayerId { get; set; }
}
