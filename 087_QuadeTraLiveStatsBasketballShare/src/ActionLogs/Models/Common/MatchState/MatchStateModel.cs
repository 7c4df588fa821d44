/*
 * Current match state plus the optional metadata of the match finish action.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;

#nullable enable

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.MatchState;

public sealed class MatchStateModel
{
    public MatchStateDto MatchState { get; set; }
    public MatchStateActionModel? MatchFinishAction { get; set; }
}
