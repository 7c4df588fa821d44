/*
 * Binds InsertGameActionCommandBase to ShotAction and adds no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

[DataContract]
public class InsertShotCommand : InsertGameActionCommandBase<ShotAction>
{
}
