/*
 * Records a court switch within a game set, storing which team ends up on the left. It keeps the
 * base IsWorkflowFinished of true, so it needs no confirmation step.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using System;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public sealed class CourtSwitchAction : GameAction
{
    public override ActionType Type => ActionType.CourtSwitch;
    public TeamId TeamOnLeft { get; set; }

    public CourtSwitchAction(Guid id, DateTime time, int gamesetNumber, TeamId teamOnLeft) : base(id, time, gamesetNumber)
    {
        TeamOnLeft = teamOnLeft;
    }
}
