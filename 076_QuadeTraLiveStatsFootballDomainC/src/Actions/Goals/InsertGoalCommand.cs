using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Inserts a complete goal action through the generic insert base.
/// </summary>
[DataContract]
public class InsertGoalCommand : InsertGameActionCommandBase<GoalAction>
{
}
