using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Adds a goal for a team. It can point to the action that led to it, or to the review that started it.
/// </summary>
[DataContract]
public class AddGoalCommand : InGameCommandBase, ICausable
{
    [DataMember(Name = "goalForTeam", IsRequired = true)]
    public TeamId GoalForTeam { get; set; }

    [DataMember(Name = "causedByActionId", IsRequired = false)]
    public int? CausedByActionId { get; set; }

    [DataMember(Name = "startedBecauseOfVarId", IsRequired = false)]
    public int? StartedBecauseOfVarId { get; set; }
}
