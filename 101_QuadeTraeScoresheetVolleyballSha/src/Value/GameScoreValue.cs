/*
 * Recomputes the running score stored on each game action after an action changes. Each action's
 * score comes from ScoreCalculator.Recalculate, using the score of the action just before it in
 * the same set, or 0-0 for the first action of a set. The public entry point can refresh the
 * starting action first. It then walks forward through the rest of that set and collects every
 * action whose score was rewritten.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

using SharedAggregators.ActionLogs.Utils;

public class GameScoreValue
{
    /// <summary>
    /// Back reference to the owning aggregate; actions and sets are read through its ActionLog and
    /// Gameset.
    /// </summary>
    private readonly SharedActionValue _sharedActionValue;

    public Scoreboard Scoreboard { get; set; }

    public GameScoreValue(SharedActionValue sharedActionValue)
    {
        _sharedActionValue = sharedActionValue;
        Initialize();
    }

    public void Initialize()
    {
        Scoreboard = new Scoreboard();
    }

    /// <summary>
    /// The returned list holds only actions whose score differed after recalculation; the start
    /// action can appear only when updateActionFrom is true.
    /// </summary>
    public List<IGameAction> UpdateSubsequentScoreAndReturnChanged(Guid actionFromId, bool updateActionFrom)
    {
        var changedActions = new List<IGameAction>();

        var actionFrom = _sharedActionValue.ActionLog.GetGameAction(actionFromId);

        if (updateActionFrom)
        {
            var score = actionFrom.Score;
            UpdateScore(actionFrom);
            if (score != actionFrom.Score)
            {
                changedActions.Add(actionFrom);
            }
        }

        var nextAction = _sharedActionValue.ActionLog.GetNextGameAction(actionFromId);
        // The walk stops at the end of the log or at a set boundary, because the next set starts
        // again from 0-0 and cannot be affected.
        if (nextAction == null || nextAction.GamesetNumber != actionFrom.GamesetNumber)
        {
            return changedActions;
        }

        UpdateSubsequentScore(actionFrom.Score, nextAction, changedActions);
        return changedActions;
    }

    public void UpdateScore(IGameAction gameAction)
    {
        // A score is inherited only within the same set; a null previous action, or one from
        // another set, gives a 0-0 base.
        var previousAction = _sharedActionValue.ActionLog.GetPreviousGameAction(gameAction.Id);
        gameAction.Score = ScoreCalculator.Recalculate(
            previousAction?.GamesetNumber == gameAction.GamesetNumber ? previousAction.Score : new Score(0, 0),
            gameAction);
    }

    private void UpdateSubsequentScore(Score previousScore, IGameAction gameAction, List<IGameAction> changedActions)
    {
        var gameset = _sharedActionValue.Gameset.Gamesets[gameAction.GamesetNumber];

        // The list runs from gameAction itself to the end of its set, and the loop does not stop
        // early when a score turns out unchanged.
        var actions = _sharedActionValue.ActionLog.Actions
            .Where(x => x.GamesetNumber == gameset.Number)
            .SkipWhile(x => x.Id != gameAction.Id)
            .ToList();

        foreach (var action in actions)
        {
            var newScore = ScoreCalculator.Recalculate(previousScore, action);
            if (newScore != action.Score)
            {
                action.Score = newScore;
                changedActions.Add(action);
            }

            // Scores chain forward: if the first action becomes 3-2, the next one is recalculated
            // from 3-2, and so on to the end of the set.
            previousScore = newScore;
        }
    }
}
