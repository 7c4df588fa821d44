/*
 * Field-less serializable command that asks to initialize the next game set.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;

[DataContract]
public sealed class InitializeNextGamesetCommand : VolleyballCommand
{
}
