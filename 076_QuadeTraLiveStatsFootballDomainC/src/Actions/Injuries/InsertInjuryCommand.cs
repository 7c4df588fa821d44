/*
 * Binds InsertGameActionCommandBase to InjuryAction and adds no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

[DataContract]
public class InsertInjuryCommand : InsertGameActionCommandBase<InjuryAction>
{
}
