/*
 * Records a game set's starting lineup for both teams, plus any recovered players. It is finished
 * only once IsConfirmed is true.
 */
using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class LineupAction : GameAction, IInitialCourtStateAction, IPlayerRecoverableAction, IConfirmableGameAction
{
    public LineupAction(Guid id, DateTime time, int gamesetNumber) : base(id, time, gamesetNumber)
    {
        // All three lists start empty, so they are non-null until a caller replaces them through
        // their setters.
        RecoveredPlayers = new List<TeamPlayer>();
        TeamOneLineup = new List<PlayerCourtPosition>();
        TeamTwoLineup = new List<PlayerCourtPosition>();
    }

    public List<PlayerCourtPosition> TeamOneLineup { get; set; }
    public List<PlayerCourtPosition> TeamTwoLineup { get; set; }

    public override ActionType Type => ActionType.Lineup;

    public bool IsConfirmed { get; set; }
    public override bool IsWorkflowFinished => IsConfirmed;
    public List<TeamPlayer> RecoveredPlayers { get; set; }
}
