/*
 * Computes the court state attached to each game action. Each action's state is derived from the
 * state of the action before it in the same gameset, and the first action of a gameset starts from
 * an empty state that carries only the gameset number. Single actions are recomputed after being
 * added or edited, while a chain recomputation carries each result forward through the rest of one
 * gameset and collects the actions whose state changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

public class CourtStateValue
{
    private readonly SharedActionValue _sharedActionValue;

    public CourtStateValue(SharedActionValue sharedActionValue)
    {
        _sharedActionValue = sharedActionValue;
    }

    /// <summary>
    /// Returns only the actions whose new state differs, by !=, from the stored one. Example: with
    /// actions A1 to A4 in gameset 1, starting at A2 with updateActionFrom true, A2 is recomputed,
    /// then A3 from A2's state and A4 from A3's state. If only A3 changes, the list holds just A3.
    /// </summary>
    public List<IGameAction> UpdateSubsequentCourtStatesAndReturnChanged(
        Guid actionFromId,
        bool updateActionFrom)
    {
        var changedActions = new List<IGameAction>();
        var actionFrom = _sharedActionValue.ActionLog.GetGameAction(actionFromId);

        if (updateActionFrom)
        {
            var previousCourtState = actionFrom.CourtState;
            UpdateCourtState(actionFrom);

            if (previousCourtState != actionFrom.CourtState)
            {
                changedActions.Add(actionFrom);
            }
        }

        var nextAction = _sharedActionValue.ActionLog.GetNextGameAction(actionFromId);
        if (nextAction == null)
            return changedActions;

        // Recalculation continues from the starting action's court state, or from an empty state
        // when the next action opens a new gameset, through the rest of that gameset only.
        var startingCourtState = nextAction.GamesetNumber == actionFrom.GamesetNumber
            ? actionFrom.CourtState
            : new CourtState { GamesetNumber = nextAction.GamesetNumber };
        UpdateSubsequentCourtStates(startingCourtState, nextAction, changedActions);

        return changedActions;
    }

    public void UpdateCourtState(IGameAction gameAction)
    {
        var previousAction = _sharedActionValue.ActionLog.GetPreviousGameAction(gameAction.Id);
        // When there is no previous action, its gameset number is null, which never equals an int,
        // so the first action in the log also starts from an empty state.
        var previousCourtState = previousAction?.GamesetNumber == gameAction.GamesetNumber
            ? previousAction.CourtState
            : new CourtState { GamesetNumber = gameAction.GamesetNumber };

        var courtState = CourtStateCalculator.Recalculate(previousCourtState, gameAction, _sharedActionValue);
        gameAction.CourtState = courtState;
    }

    private void UpdateSubsequentCourtStates(
        CourtState previousCourtState,
        IGameAction gameAction,
        List<IGameAction> changedActions)
    {
        // Actions are filtered to this gameset and then skipped up to the starting action, so the
        // chain stops at the end of the gameset and later gamesets are left as they are.
        var gameset = _sharedActionValue.Gameset.Gamesets[gameAction.GamesetNumber];
        var actionsToUpdate = _sharedActionValue.ActionLog.Actions
            .Where(x => x.GamesetNumber == gameset.Number)
            .SkipWhile(x => x.Id != gameAction.Id)
            .ToList();

        foreach (var action in actionsToUpdate)
        {
            var courtState = CourtStateCalculator.Recalculate(previousCourtState, action, _sharedActionValue);
            if (courtState != action.CourtState)
            {
                action.CourtState = courtState;
                changedActions.Add(action);
            }

            // The new state feeds the next action even when it is unchanged, which keeps the chain
            // continuous.
            previousCourtState = courtState;
        }
    }
}
