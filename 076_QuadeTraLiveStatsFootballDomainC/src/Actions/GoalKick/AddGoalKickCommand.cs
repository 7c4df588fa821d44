using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;

/// <summary>
/// Awards a goal kick to a team.
/// </summary>
[DataContract]
public class AddGoalKickCommand : InGameCommandBase
{
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }
}
