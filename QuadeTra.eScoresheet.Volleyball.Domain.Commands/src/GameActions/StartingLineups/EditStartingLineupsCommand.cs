/*
 * Serializable command editing a recorded starting lineups action by id, sending a full lineup
 * container and whether the user flagged the edit.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.StartingLineups;

[DataContract]
public sealed class EditStartingLineupsCommand : VolleyballCommand
{
    [DataMember(Name = "actionId")]
    public Guid ActionId { get; set; }

    [DataMember(Name = "startingLineup")]
    public StartingLineupContainer StartingLineup { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }
}
