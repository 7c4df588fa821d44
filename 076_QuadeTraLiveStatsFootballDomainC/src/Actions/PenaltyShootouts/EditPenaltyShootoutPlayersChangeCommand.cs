/*
 * Uses the non-generic edit base and carries the full PenaltyShootoutPlayersChangeAction. That
 * type is not a GameAction, so the generic base cannot take it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

[DataContract]
public class EditPenaltyShootoutPlayersChangeCommand : EditGameActionCommandBase
{
    [DataMember(Name = "penaltyShootoutPlayersChangeAction", IsRequired = true)]
    public PenaltyShootoutPlayersChangeAction PenaltyShootoutPlayersChangeAction { get; set; }
}
