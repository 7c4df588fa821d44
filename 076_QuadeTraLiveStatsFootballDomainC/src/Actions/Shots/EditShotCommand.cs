/*
 * Binds EditGameActionCommandBase to ShotAction and adds no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

[DataContract]
public class EditShotCommand : EditGameActionCommandBase<ShotAction>
{
}
