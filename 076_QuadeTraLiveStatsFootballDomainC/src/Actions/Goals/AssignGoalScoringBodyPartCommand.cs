using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Sets the body part an existing goal was scored with.
/// </summary>
[DataContract]
public class AssignGoalScoringBodyPartCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "scoringBodyPart", IsRequired = true)]
    public GoalScoringBodyPart ScoringBodyPart { get; set; }
}
