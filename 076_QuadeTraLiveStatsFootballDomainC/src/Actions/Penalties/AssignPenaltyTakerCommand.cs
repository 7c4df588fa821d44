/*
 * Update command that carries one required player id, on top of the fields of
 * UpdateGameActionCommandBase.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class AssignPenaltyTakerCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "playerId", IsRequired = true)]
    public int PlayerId { get; set; }
}
