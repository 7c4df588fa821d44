/*
 * Binds InsertGameActionCommandBase to PenaltyShootoutKickAction and adds no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

[DataContract]
public class InsertPenaltyShootoutCommand : InsertGameActionCommandBase<PenaltyShootoutKickAction>
{
}
