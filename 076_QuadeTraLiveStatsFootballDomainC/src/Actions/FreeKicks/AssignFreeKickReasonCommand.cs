using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;

/// <summary>
/// Sets the reason of an existing free kick.
/// </summary>
[DataContract]
public class AssignFreeKickReasonCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "reason", IsRequired = true)]
    public FreeKickReason Reason { get; set; }
}
