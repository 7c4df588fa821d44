using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;

/// <summary>
/// Inserts a complete goal kick through the generic insert base.
/// </summary>
[DataContract]
public class InsertGoalKickCommand : InsertGameActionCommandBase<GoalKickAction>
{
}
