using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Sets where on the pitch an existing goal was scored from.
/// </summary>
[DataContract]
public class AssignGoalPitchLocationCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "goalLocation", IsRequired = true)]
    public Location GoalLocation { get; set; }
}
