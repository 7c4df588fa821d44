/*
 * Holds both teams' lineup arrays, in the same shape LineupAction uses, without recovered players.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

public class LineupContainer : ActionContainerBase
{
    [DataMember(Name = "teamOneLineup")]
    public PlayerCourtPosition[] TeamOneLineup { get; set; }

    [DataMember(Name = "teamTwoLineup")]
    public PlayerCourtPosition[] TeamTwoLineup { get; set; }
}
