/*
 * Binds EditGameActionCommandBase to PenaltyAction and adds no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class EditPenaltyCommand : EditGameActionCommandBase<PenaltyAction>
{
}
