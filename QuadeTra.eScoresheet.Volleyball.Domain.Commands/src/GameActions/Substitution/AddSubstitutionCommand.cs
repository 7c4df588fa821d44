/*
 * Serializable command adding a substitution; it declares no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Substitution;

[DataContract]
public sealed class AddSubstitutionCommand : VolleyballCommand
{
}
