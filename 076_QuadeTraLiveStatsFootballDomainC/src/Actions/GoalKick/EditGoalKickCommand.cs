using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;

/// <summary>
/// Replaces a whole goal kick through the generic edit base.
/// </summary>
[DataContract]
public class EditGoalKickCommand : EditGameActionCommandBase<GoalKickAction>
{
}
