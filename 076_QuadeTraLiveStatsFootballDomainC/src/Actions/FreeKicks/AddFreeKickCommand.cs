using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;

/// <summary>
/// Awards a free kick to a team. It can point to the action (a card) that caused it.
/// </summary>
[DataContract]
public class AddFreeKickCommand : InGameCommandBase, ICausable
{
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "causedByActionId", IsRequired = false)]
    public int? CausedByActionId { get; set; }
}
