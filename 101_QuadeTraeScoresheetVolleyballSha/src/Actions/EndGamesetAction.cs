/*
 * Records the end of a game set with its reason, winning team and end times.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class EndGamesetAction : GameAction
{
    public override ActionType Type => ActionType.EndGameset;
    public ReasonOfEnding Reason { get; set; }
    public TeamId WinnerTeamId { get; set; }
    public DateTime GamesetEndTime { get; set; }
    public DateTime? GamesetConfirmEndTime { get; set; }

    public bool IsRegularEnd => Reason == ReasonOfEnding.RegularEnd;

    /// <summary>
    /// DateTime.MinValue stands for an unset end time. The constructor never fills the confirm
    /// time, so the action stays unfinished until GamesetConfirmEndTime is assigned.
    /// </summary>
    public override bool IsWorkflowFinished => GamesetEndTime != DateTime.MinValue && GamesetConfirmEndTime != null;

    public EndGamesetAction(Guid id, DateTime time, int gamesetNumber, DateTime gamesetEndTime, ReasonOfEnding reason, TeamId winner) : base(id, time, gamesetNumber)
    {
        Reason = reason;
        WinnerTeamId = winner;
        GamesetEndTime = gamesetEndTime;
    }
}
