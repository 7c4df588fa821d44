/*
 * Binds EditGameActionCommandBase to SubstitutionAction and adds no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

[DataContract]
public class EditSubstitutionCommand : EditGameActionCommandBase<SubstitutionAction>
{
}
