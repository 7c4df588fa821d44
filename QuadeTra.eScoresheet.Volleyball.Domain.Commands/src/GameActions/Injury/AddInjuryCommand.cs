/*
 * Serializable command adding an injury; it declares no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Injury;

[DataContract]
public sealed class AddInjuryCommand : VolleyballCommand
{
}
