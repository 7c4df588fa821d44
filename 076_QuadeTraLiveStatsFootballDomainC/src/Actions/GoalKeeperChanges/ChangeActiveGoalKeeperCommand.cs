using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKeeperChanges;

/// <summary>
/// Makes another player of a team its active goalkeeper.
/// </summary>
[DataContract]
public class ChangeActiveGoalKeeperCommand : InGameCommandBase
{
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "newGkPlayerId", IsRequired = true)]
    public int NewGkPlayerId { get; set; }
}
