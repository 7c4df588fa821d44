/*
 * Serializable command setting the lineup of an existing starting lineups entry by its id; unlike
 * the edit command it has no user flag.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.StartingLineups;

[DataContract]
public sealed class SetStartingLineupsCommand : VolleyballCommand
{
    [DataMember(Name = "startingLineupId")]
    public Guid StartingLineupId { get; set; }

    [DataMember(Name = "startingLineup")]
    public StartingLineupContainer StartingLineup { get; set; }
}
