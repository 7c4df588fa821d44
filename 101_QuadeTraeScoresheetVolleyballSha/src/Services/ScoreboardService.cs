/*
 * Keeps each fixture's scoreboard in line with its action log by handling the shared aggregator's
 * add, update, bulk-update and delete events, and publishes the changes as scoreboard and
 * ended-gameset events. Score-changing actions copy the score of the last logged action into the
 * scoreboard. Confirmed end-gameset actions and end-match actions append ended-gameset results,
 * filling in forfeited or unplayed sets. After a single action is added, updated or deleted, the
 * fixture's game score recomputes the scores of the actions that follow it, and the changed ones
 * go out as a bulk update.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services
{
    [ExcludeFromCodeCoverage]
    public class ScoreboardService : IScoreboardEvents
    {
        private readonly ISharedActionAggregator _sharedActionAggregator;

        /// <summary>
        /// The service registers itself as the aggregator's ScoreboardEvents, so the Raise calls
        /// below, made through the aggregator, reach this instance's events.
        /// </summary>
        public ScoreboardService(SharedActionAggregator sharedActionAggregator)
        {
            _sharedActionAggregator = sharedActionAggregator;
            _sharedActionAggregator.GameActionsEvents.ActionAddedAfter += HandleActionAddedAfter;
            _sharedActionAggregator.GameActionsEvents.ActionUpdated += HandleActionUpdated;
            _sharedActionAggregator.GameActionsEvents.ActionsUpdated += HandleActionsUpdated;
            _sharedActionAggregator.GameActionsEvents.ActionDeleted += HandleActionDeleted;
            sharedActionAggregator.ScoreboardEvents = this;
        }

        public event EventHandler<ScoreUpdatedEventArgs> ScoreboardUpdated;
        public event EventHandler<EndedGamesetsUpdatedEventArgs> EndedGamesetsUpdated;

        /// <summary>
        /// Builds the base args from a domain event and the rebootstrapping flag. The other
        /// overload takes ready-made args.
        /// </summary>
        public void RaiseScoreboardUpdated(VolleyballEvent @event, bool isRebootstrapping, Score score)
        {
            var eventArgs = new ScoreUpdatedEventArgs(
                BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping),
                score);
            ScoreboardUpdated?.Invoke(this, eventArgs);
        }

        public void RaiseScoreboardUpdated(BaseEventArgs eventArgs, Score score)
        {
            var args = new ScoreUpdatedEventArgs(eventArgs, score);
            ScoreboardUpdated?.Invoke(this, args);
        }

        public void RaiseEndedGamesetsUpdated(BaseEventArgs eventArgs, GamesetScoreResult[] gamesetScoreResult)
        {
            var args = new EndedGamesetsUpdatedEventArgs(eventArgs, gamesetScoreResult);
            EndedGamesetsUpdated?.Invoke(this, args);
        }

        /// <summary>
        /// Looks up the fixture's shared state once and passes it through every step.
        /// </summary>
        private void HandleActionAddedAfter(object sender, GameActionAddedEventArgs eventArgs)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(eventArgs.FixtureId);
            switch (eventArgs.GameAction)
            {
                case IScoreChangingGameAction:
                    UpdateScoreboard(eventArgs, sharedValue);
                    break;
                case EndMatchAction endMatch:
                    HandleEndMatchAction(eventArgs, endMatch, sharedValue);
                    break;
            }

            // Passing false recomputes only the actions after the added one, not the added action
            // itself.
            UpdateSubsequentActionScores(eventArgs, eventArgs.GameAction.Id, false, sharedValue);
        }

        private void HandleActionUpdated(object sender, GameActionUpdatedEventArgs eventArgs)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(eventArgs.FixtureId);
            switch (eventArgs.GameAction)
            {
                case IScoreChangingGameAction:
                    UpdateScoreboard(eventArgs, sharedValue);
                    break;
                // Only an end-gameset action with a confirmed end time records a result; an
                // unconfirmed one goes straight to the subsequent-score step.
                case EndGamesetAction { GamesetConfirmEndTime: not null } endGameset:
                    UpdateEndGamesetAction(eventArgs, endGameset, sharedValue);
                    break;
            }

            UpdateSubsequentActionScores(eventArgs, eventArgs.GameAction.Id, false, sharedValue);
        }

        /// <summary>
        /// A bulk update only refreshes the current score from the last action; it does not
        /// recompute later actions.
        /// </summary>
        private void HandleActionsUpdated(object sender, GameActionsUpdatedEventArgs eventArgs)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(eventArgs.FixtureId);
            UpdateScoreboard(eventArgs, sharedValue);
        }

        private void HandleActionDeleted(object sender, GameActionDeletedEventArgs eventArgs)
        {
            var sharedValue = _sharedActionAggregator.GetSharedValue(eventArgs.FixtureId);
            if (eventArgs.GameAction is IScoreChangingGameAction)
            {
                UpdateScoreboard(eventArgs, sharedValue);
            }

            // Starts from NextActionId, the action that followed the deleted one, and passes true
            // so that action's own score is recomputed as well.
            UpdateSubsequentActionScores(eventArgs, eventArgs.NextActionId, true, sharedValue);
        }

        private void UpdateScoreboard(BaseEventArgs eventArgs, ISharedActionValue sharedValue)
        {
            // The scoreboard always mirrors the score stored on the final logged action; when they
            // already match, no event is raised.
            var last = sharedValue.ActionLog.Actions.Last();
            if (last.Score == sharedValue.GameScore.Scoreboard.Score)
            {
                return;
            }

            sharedValue.GameScore.Scoreboard.Score = last.Score;
            _sharedActionAggregator.ScoreboardEvents.RaiseScoreboardUpdated(eventArgs, last.Score);
        }

        private void UpdateEndGamesetAction(
            BaseEventArgs eventArgs,
            EndGamesetAction action,
            ISharedActionValue sharedValue)
        {
            // Appends the confirmed set's result. On a forfeit it also appends the next set as 0-0
            // won by the other team: gameset 2 with TeamOne as winner adds gameset 3, 0-0 for
            // TeamTwo.
            var gamesetResult = new GamesetScoreResult(action.GamesetNumber, action.Score.TeamOneScore, action.Score.TeamTwoScore, action.WinnerTeamId);
            sharedValue.GameScore.Scoreboard.EndedGamesets.Add(gamesetResult);

            if (action.Reason == ReasonOfEnding.Forfeit)
            {
                gamesetResult = new GamesetScoreResult(
                    action.GamesetNumber + 1, 
                    0, 
                    0, 
                    action.WinnerTeamId.GetOppositeTeam());
                sharedValue.GameScore.Scoreboard.EndedGamesets.Add(gamesetResult);
            }

            // Resetting to 0-0 here raises no ScoreboardUpdated; only the full ended-gameset list
            // is published.
            sharedValue.GameScore.Scoreboard.Score = Score.Zero;
            _sharedActionAggregator.ScoreboardEvents.RaiseEndedGamesetsUpdated(
                eventArgs, 
                sharedValue.GameScore.Scoreboard.EndedGamesets.ToArray());
        }

        private void HandleEndMatchAction(GameActionAddedEventArgs eventArgs, EndMatchAction action, ISharedActionValue sharedValue)
        {
            // After a regular end with enough sets already won, the score is only cleared. Any
            // other end fills in the missing results and publishes the list.
            if (action.Reason == ReasonOfEnding.RegularEnd && IsGameFinishedByScore(sharedValue.GameScore.Scoreboard.EndedGamesets))
            {
                sharedValue.GameScore.Scoreboard.Score = Score.Zero;
                return;
            }

            HandleNotFinishedMatchEnd(action, sharedValue);
            sharedValue.GameScore.Scoreboard.Score = Score.Zero;
            _sharedActionAggregator.ScoreboardEvents.RaiseEndedGamesetsUpdated(
                eventArgs, 
                sharedValue.GameScore.Scoreboard.EndedGamesets.ToArray());
        }

        private void HandleNotFinishedMatchEnd(EndMatchAction action, ISharedActionValue sharedValue)
        {
            var gamesetNumber = action.GamesetNumber;
            var gamesetResult = new GamesetScoreResult(
                gamesetNumber, 
                action.Score.TeamOneScore, 
                action.Score.TeamTwoScore,
                action.Reason == ReasonOfEnding.Forfeit ? action.Winner ?? TeamId.TeamOne : action.Winner!.Value);
            sharedValue.GameScore.Scoreboard.EndedGamesets.Add(gamesetResult);

            // If a team got a forfeit, we need to end the current contested gameset and create a new one with
            // opposing team winning
            if (action.Reason == ReasonOfEnding.Forfeit)
            {
                gamesetResult = new GamesetScoreResult(action.GamesetNumber + 1, 0, 0, (action.Winner ?? TeamId.TeamOne).GetOppositeTeam());
                sharedValue.GameScore.Scoreboard.EndedGamesets.Add(gamesetResult);

                return;
            }

            // If the game already has all the egnsets required for ending, only then
            // we need to end the match without more gamesets. This can happen when there is
            // undo called on ending the curent gameset, but not the game
            while (!IsGameFinishedByScore(sharedValue.GameScore.Scoreboard.EndedGamesets))
            {
                // Each pass adds the next unplayed set as a clean win for action.Winner until the
                // match counts as finished. In a five-set ruleset at one set each, an end in set 3
                // for TeamOne records set 3 (2-1), then adds set 4 to reach 3-1.
                gamesetNumber += 1;
                // The final set number takes the tiebreak target; every other set takes the normal
                // target.
                var pointsToWin = GameRuleset.Ruleset.NumberOfSets == gamesetNumber
                                      ? GameRuleset.Ruleset.Point.PointsToWinTiebreak
                                      : GameRuleset.Ruleset.Point.PointsToWinNormalSet;

                // The winner gets the full target and the loser 0. The scoreboard keeps this value
                // until the caller resets it after the loop.
                sharedValue.GameScore.Scoreboard.Score = action.Winner == TeamId.TeamOne
                                                             ? new Score(pointsToWin, 0)
                                                             : new Score(0, pointsToWin);

                gamesetResult = new GamesetScoreResult(
                    gamesetNumber,
                    sharedValue.GameScore.Scoreboard.Score.TeamOneScore,
                    sharedValue.GameScore.Scoreboard.Score.TeamTwoScore,
                    action.Winner!.Value);

                sharedValue.GameScore.Scoreboard.EndedGamesets.Add(gamesetResult);
            }
        }

        /// <param name="actionFromId">Id of gameAction since we should update subsequent</param>
        /// <param name="updateActionFrom">Should we updated gameAction with actionFromId</param>
        private void UpdateSubsequentActionScores(
            BaseEventArgs eventArgs,
            Guid? actionFromId,
            bool updateActionFrom,
            ISharedActionValue sharedValue)
        {
            // Returns early when there is no starting id or the starting action is already last,
            // because no actions follow it.
            if (actionFromId == null || sharedValue.ActionLog.Actions.Last?.Id == actionFromId)
            {
                return;
            }

            // The changed actions are raised as a bulk update even when the array comes back
            // empty.
            var scoreChangedActions = sharedValue.GameScore.UpdateSubsequentScoreAndReturnChanged(
                actionFromId.Value,
                updateActionFrom);

            _sharedActionAggregator.GameActionsEvents.RaiseGameActionsUpdated(eventArgs, scoreChangedActions.ToArray());
        }

        /// <summary>
        /// The leader's set wins decide the match. Finished when NumberOfSets minus the leader's
        /// wins is at most NumberOfSets / 2, using integer division. With 5 sets, 5 - 3 = 2 &lt;= 2
        /// ends it at three wins, while 5 - 2 = 3 does not.
        /// </summary>
        private static bool IsGameFinishedByScore(IEnumerable<GamesetScoreResult> gamesets)
        {
            var endedGamesets = gamesets.Select((Func<GamesetScoreResult, TeamId>)(x => x.WinnerTeamId)).ToArray();
            var teamOneWonGamesetCount = endedGamesets.Count(x => x == TeamId.TeamOne);
            var teamTwoWonGamesetCount = endedGamesets.Count(x => x == TeamId.TeamTwo);

            return (GameRuleset.Ruleset.NumberOfSets - Math.Max(teamOneWonGamesetCount, teamTwoWonGamesetCount)) <= GameRuleset.Ruleset.NumberOfSets / 2;
        }
    }
}
