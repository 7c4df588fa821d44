/*
 * Serializable command adding starting lineups from one container, with no action id, unlike the
 * edit and set commands.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.StartingLineups;

[DataContract]
public sealed class AddStartingLineupsCommand : VolleyballCommand
{
    [DataMember(Name = "startingLineup")]
    public StartingLineupContainer StartingLineup { get; set; }
}
