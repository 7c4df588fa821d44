using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Replaces a whole goal action through the generic edit base.
/// </summary>
[DataContract]
public class EditGoalCommand : EditGameActionCommandBase<GoalAction>
{
}
