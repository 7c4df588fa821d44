/*
 * Holds a rally's serving team, server ID and position, and winning team. The winner is
 * non-nullable here, unlike in RallyAction, which also tracks point reversal.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

public class RallyContainer : ActionContainerBase
{
    [DataMember(Name = "servingTeam")]
    public TeamId ServingTeam { get; set; }

    [DataMember(Name = "serverId")]
    public long ServerId { get; set; }

    [DataMember(Name = "serverPosition")]
    public int ServerPosition { get; set; }

    [DataMember(Name = "winnerTeamId")]
    public TeamId WinnerTeamId { get; set; }
}
