/*
 * Records a team's protest against another logged action, referenced by ProtestedActionId. It
 * carries an optional outcome and a duration, and counts as finished only when IsConfirmed is
 * true.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class ProtestAction : GameAction, IConfirmableGameAction, IDurationGameAction
{
    public Guid ProtestedActionId { get; set; }
    public TeamId? ProtestCallerTeamId { get; set; }
    public ProtestOutcome? ProtestOutcome { get; set; }

    public ProtestAction(Guid id, DateTime time, int gamesetNumber, Guid protestedActionId, TeamId? protestCallerTeamId)
        : base(id, time, gamesetNumber)
    {
        ProtestedActionId = protestedActionId;
        ProtestCallerTeamId = protestCallerTeamId;
    }

    public bool IsConfirmed { get; set; }
    public TimeSpan Duration { get; set; }
    public override ActionType Type => ActionType.Protest;
    public override bool IsWorkflowFinished => IsConfirmed;
}
