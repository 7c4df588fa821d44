/*
 * Serializable command confirming the match, with no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Match;

[DataContract]
public sealed class ConfirmMatchCommand : VolleyballCommand
{
}
