using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Names the team and, when known, the player who assisted an existing goal.
/// </summary>
[DataContract]
public abstract class AddAssistCommandBase : UpdateGameActionCommandBase
{
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "playerId", IsRequired = false)]
    public int? PlayerId { get; set; }
}
