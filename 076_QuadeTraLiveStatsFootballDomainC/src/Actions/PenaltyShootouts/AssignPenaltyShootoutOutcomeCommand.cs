/*
 * Update command that carries one required PenaltyOutcome. Unlike AssignPenaltyOutcomeCommand, it
 * carries no game time.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

[DataContract]
public class AssignPenaltyShootoutOutcomeCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "outcome", IsRequired = true)]
    public PenaltyOutcome Outcome { get; set; }
}
