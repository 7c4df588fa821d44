/*
 * Serializable command awarding the point to the winning team and closing the rally, addressed by
 * its id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;

[DataContract]
public sealed class AddPointAndCloseRallyCommand : VolleyballCommand
{
    [DataMember(Name = "rallyId")]
    public Guid RallyId { get; set; }

    [DataMember(Name = "winnerTeamId")]
    public TeamId WinnerTeamId { get; set; }
}
