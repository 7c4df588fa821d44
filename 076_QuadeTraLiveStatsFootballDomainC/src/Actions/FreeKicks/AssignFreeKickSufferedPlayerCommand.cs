using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;

/// <summary>
/// Names the player who suffered the foul behind an existing free kick; null clears it.
/// </summary>
[DataContract]
public class AssignFreeKickSufferedPlayerCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "playerId", IsRequired = false)]
    public int? PlayerId { get; set; }
}
