using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKeeperChanges;

/// <summary>
/// Inserts a complete goalkeeper change through the generic insert base.
/// </summary>
[DataContract]
public class InsertGoalKeeperChangeCommand : InsertGameActionCommandBase<GoalKeeperChangeAction>
{
}
