/*
 * Update command that carries one required PenaltyReason. Because the value is non-nullable, it
 * cannot be cleared through this command.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class AssignPenaltyReasonCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "reason", IsRequired = true)]
    public PenaltyReason Reason { get; set; }
}
