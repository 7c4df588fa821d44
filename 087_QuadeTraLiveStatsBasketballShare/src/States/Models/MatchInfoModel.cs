/*
 * Holds a match's state and finish details, its start and finish timestamps, and the actions
 * behind them.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.State;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;

public sealed class MatchInfoModel
{
    public MatchStateDto MatchState { get; internal set; }

    public FinishStateDto MatchFinish { get; internal set; }

    public string? EarlyFinishReason { get; internal set; }

    public DateTime? StartedTimeStampUtc { get; internal set; }

    public DateTime? FinishTimeStampUtc { get; internal set; }

    public MatchActionModel? MatchFinishAction { get; internal set; }

    public MatchActionModel? MatchStartAction { get; internal set; }

    /// <summary>
    /// A Completed match also counts as finished, so IsCompleted implies IsFinished but not the
    /// reverse; a match that is only Finished has IsCompleted false.
    /// </summary>
    public bool IsFinished => MatchState is MatchStateDto.Finished or MatchStateDto.Completed;

    public bool IsCompleted => MatchState is MatchStateDto.Completed;
}
