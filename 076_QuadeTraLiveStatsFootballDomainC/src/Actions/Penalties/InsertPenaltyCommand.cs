/*
 * Binds InsertGameActionCommandBase to PenaltyAction and adds no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class InsertPenaltyCommand : InsertGameActionCommandBase<PenaltyAction>
{
}
