using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKeeperChanges;

/// <summary>
/// Full goalkeeper change record: the player entering goal and the one leaving it.
/// </summary>
[DataContract]
public class GoalKeeperChangeAction : GameAction
{
    [DataMember(Name = "playerEnteringId", IsRequired = true)]
    public int PlayerEnteringId { get; set; }

    [DataMember(Name = "playerLeavingId", IsRequired = true)]
    public int PlayerLeavingId { get; set; }
}
