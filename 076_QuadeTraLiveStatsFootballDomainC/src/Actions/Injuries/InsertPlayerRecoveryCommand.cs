/*
 * Binds InsertGameActionCommandBase to PlayerRecoveryAction and adds no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

[DataContract]
public class InsertPlayerRecoveryCommand : InsertGameActionCommandBase<PlayerRecoveryAction>
{
}
