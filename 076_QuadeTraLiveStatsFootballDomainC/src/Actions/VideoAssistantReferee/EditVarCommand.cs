/*
 * Binds EditGameActionCommandBase to Var and adds no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

[DataContract]
public class EditVarCommand : EditGameActionCommandBase<Var>
{
}
