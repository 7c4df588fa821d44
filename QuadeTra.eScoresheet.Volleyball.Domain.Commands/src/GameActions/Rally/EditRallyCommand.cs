/*
 * Serializable command editing a recorded rally action by id: it sets the server's player id and
 * the winning team, and whether the user flagged the edit.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;

[DataContract]
public sealed class EditRallyCommand : VolleyballCommand
{
    [DataMember(Name = "actionId")]
    public Guid ActionId { get; set; }

    [DataMember(Name = "serverId")]
    public long ServerId { get; set; }

    [DataMember(Name = "winnerTeamId")]
    public TeamId WinnerTeamId { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }
}
