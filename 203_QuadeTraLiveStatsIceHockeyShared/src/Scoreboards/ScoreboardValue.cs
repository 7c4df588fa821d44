/*
 * Holds one fixture's scoreboard state: running score and shots-on-goal totals, the current
 * period, the clock, the interruption status and the reliability status. It also keeps an ordered
 * list of game actions, each storing its deltas and the cumulative score after it. Add, update and
 * remove calls keep the totals consistent by subtracting old deltas and adding new ones. They then
 * re-run a cumulative pass from the changed action onward, so each action's Score reflects every
 * action before it. GetScoreboard packs the current state into a Scoreboard, and
 * StartRebootstrapping returns everything to its starting state before a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards
{
    public class ScoreboardValue : AggregatedValueBase
    {
        /// <summary>
        /// Actions are kept in game order and looked up by id. Each entry's Score is the running
        /// score after that action; only score deltas feed it, not shots.
        /// </summary>
        private readonly KeyedList<Guid, GameActionScore> actions = new KeyedList<Guid, GameActionScore>();

        public ScoreboardValue(string fixtureId)
        {
            FixtureId = fixtureId;
            Score = Score.Zero;
            ShotsOnGoal = Score.Zero;
        }

        public Guid CurrentPeriodId { get; private set; }
        public int CurrentPeriodSequenceNumber { get; private set; }
        public int CurrentPeriodNumber { get; private set; }
        public PeriodState PeriodState { get; private set; }
        public PeriodType PeriodType { get; private set; }

        public TimeSpan GameClock { get; private set; }
        public bool IsClockRunning { get; private set; }
        public bool IsPreGameCountdownSet { get; private set; }
        public DateTime ClockLastUpdatedTimeStampUtc { get; private set; }

        public GameInterruptionReason GameInterruptionReason { get; set; }
        public TimeSpan? GameInterruptionDuration { get; set; }
        public TimeSpan GameInterruptionChangedGameClock { get; set; }

        public ScoreReliabilityStatus ScoreReliabilityStatus { get; private set; }

        public Score Score { get; private set; }
        public Score ShotsOnGoal { get; private set; }

        /// <summary>
        /// Returns the cumulative score including this action, as set by the last recalculation
        /// pass.
        /// </summary>
        public Score GetScoreAtTimeOfAction(Guid actionId)
        {
            return actions[actionId].Score;
        }

        public IReadOnlyDictionary<Guid, Score> GetActionScores()
        {
            return actions.ToDictionary(x => x.Id, x => x.Score);
        }

        /// <summary>
        /// The action is inserted first so its running score is computed, and then the totals are
        /// bumped by its deltas.
        /// </summary>
        public void AddScoringAction(Guid? previousActionId, IScoringGameAction action)
        {
            AddAction(previousActionId, action.Id, action.ScoreDelta, action.ShotsOnGoalDelta);

            Score += action.ScoreDelta;
            ShotsOnGoal += action.ShotsOnGoalDelta;
        }

        public void AddShootingAction(Guid? previousActionId, IShootingGameAction action)
        {
            AddAction(previousActionId, action.Id, Score.Zero, action.ShotsOnGoalDelta);

            ShotsOnGoal += action.ShotsOnGoalDelta;
        }

        /// <summary>
        /// Inserts an action that changes neither the score nor shots. It still takes a place in
        /// the order and gets a running score, so later lookups by its id work.
        /// </summary>
        public void AddAction(Guid? previousActionId, Guid actionId)
        {
            AddAction(previousActionId, actionId, Score.Zero, Score.Zero);
        }

        private void AddAction(Guid? previousActionId, Guid actionId, Score scoreDelta, Score shotsOnGoalDelta)
        {
            var actionScore = new GameActionScore(actionId, scoreDelta, shotsOnGoalDelta);

            if (previousActionId.HasValue)
            {
                // With no previous id the action becomes the head of the list, starting from a
                // zero score.
                actions.AddAfter(previousActionId.Value, actionScore);
            }
            else
            {
                actions.AddFirst(actionScore);
            }

            // Only the new action and those after it are recalculated. For example, with A at 1-0
            // and C at 1-1, inserting D (+1 for team one) after A gives D 2-0 and C 2-1.
            RecalculateActionScore(actionId);
        }

        public void UpdateScoringAction(IScoringGameAction action)
        {
            GameActionScore gameActionScore = actions[action.Id];
            // The old deltas must be subtracted before UpdateAction overwrites them, or the totals
            // would keep both the old and the new values.
            Score -= gameActionScore.ScoreDelta;
            ShotsOnGoal -= gameActionScore.ShotsOnGoalDelta;

            UpdateAction(action.Id, action.ScoreDelta, action.ShotsOnGoalDelta);

            Score += action.ScoreDelta;
            ShotsOnGoal += action.ShotsOnGoalDelta;
        }

        public void UpdateShootingAction(IShootingGameAction action)
        {
            GameActionScore gameActionScore = actions[action.Id];

            ShotsOnGoal -= gameActionScore.ShotsOnGoalDelta;

            // A shooting update stores a zero score delta and adjusts only the shots total.
            UpdateAction(action.Id, Score.Zero, action.ShotsOnGoalDelta);

            ShotsOnGoal += action.ShotsOnGoalDelta;
        }

        public void UpdateAction(Guid actionId, Score scoreDelta, Score shotsOnGoalDelta)
        {
            actions[actionId].ScoreDelta = scoreDelta;
            actions[actionId].ShotsOnGoalDelta = shotsOnGoalDelta;

            // Recalculating from this action onward is enough, because earlier running scores do
            // not depend on it.
            RecalculateActionScore(actionId);
        }

        public void RemoveAction(Guid actionId)
        {
            GameActionScore removed = actions[actionId];

            Score -= removed.ScoreDelta;
            ShotsOnGoal -= removed.ShotsOnGoalDelta;

            actions.Remove(actionId);

            // The removed id no longer exists as a starting point, so the whole list is recomputed
            // from zero.
            RecalculateActionScore(null);
        }

        public void SetUpPeriod(Guid id, int sequenceNumber, int number, PeriodType periodType, PeriodState periodState)
        {
            CurrentPeriodId = id;
            CurrentPeriodSequenceNumber = sequenceNumber;
            CurrentPeriodNumber = number;
            PeriodType = periodType;
            SetPeriodState(periodState);
        }

        public void SetPeriodState(PeriodState periodState)
        {
            PeriodState = periodState;
        }

        public void StartClock(TimeSpan gameClock, DateTime lastUpdatedUtc)
        {
            IsClockRunning = true;
            GameClock = gameClock;
            ClockLastUpdatedTimeStampUtc = lastUpdatedUtc;
        }

        public void StopClock(TimeSpan gameClock, DateTime lastUpdatedUtc)
        {
            IsClockRunning = false;
            GameClock = gameClock;
            ClockLastUpdatedTimeStampUtc = lastUpdatedUtc;
        }

        public void AdjustClock(TimeSpan gameClock, DateTime lastUpdatedUtc)
        {
            GameClock = gameClock;
            ClockLastUpdatedTimeStampUtc = lastUpdatedUtc;
        }

        public void SetClock(bool isRunning, TimeSpan gameClock, DateTime lastUpdatedUtc)
        {
            IsClockRunning = isRunning;
            GameClock = gameClock;
            ClockLastUpdatedTimeStampUtc = lastUpdatedUtc;
        }

        public void SetPreGameCountdown(bool isRunning, TimeSpan gameClock, DateTime lastUpdatedUtc)
        {
            // The clock is set first; the flag then marks that a countdown was given, and it stays
            // set until a rebootstrap.
            SetClock(isRunning, gameClock, lastUpdatedUtc);
            IsPreGameCountdownSet = true;
        }

        public void SetGameInterruptionStatus(GameInterruptionReason reason, TimeSpan? duration, TimeSpan gameClock)
        {
            GameInterruptionReason = reason;
            GameInterruptionDuration = duration;
            GameInterruptionChangedGameClock = gameClock;
        }

        public void SetScoreReliabilityStatus(ScoreReliabilityStatus scoreReliabilityStatus)
        {
            ScoreReliabilityStatus = scoreReliabilityStatus;
        }

        public Scoreboard GetScoreboard()
        {
            // Score and shots are split per team, and the period, clock and interruption fields
            // are grouped into their own values.
            return new Scoreboard(
                Score.TeamOneScore,
                Score.TeamTwoScore,
                ShotsOnGoal.TeamOneScore,
                ShotsOnGoal.TeamTwoScore,
                ScoreReliabilityStatus,
                new Period(CurrentPeriodId, CurrentPeriodSequenceNumber, CurrentPeriodNumber, PeriodState, PeriodType),
                new Clock(GameClock, IsClockRunning, IsPreGameCountdownSet, ClockLastUpdatedTimeStampUtc),
                new GameInterruptionStatus(GameInterruptionReason, GameInterruptionDuration, GameInterruptionChangedGameClock));
        }

        public override void StartRebootstrapping()
        {
            CurrentPeriodId = default;
            CurrentPeriodSequenceNumber = default;
            CurrentPeriodNumber = default;
            PeriodState = default;
            PeriodType = default;

            GameClock = default;
            IsClockRunning = default;
            IsPreGameCountdownSet = default;
            ClockLastUpdatedTimeStampUtc = default;

            GameInterruptionReason = default;
            GameInterruptionDuration = default;

            ScoreReliabilityStatus = default;

            // Totals and the action list are reset after the base call, and the list is emptied so
            // a rebuild can add every action again.
            base.StartRebootstrapping();

            Score = Score.Zero;
            ShotsOnGoal = Score.Zero;
            actions.Clear();
        }

        private void RecalculateActionScore(Guid? fromActionId = null)
        {
            // A pass that starts from an action continues from the running score before it; a pass
            // without one starts from zero over the whole list.
            Score currentScore = fromActionId.HasValue
                ? GetScoreBeforeGameAction(fromActionId.Value)
                : Score.Zero;

            IEnumerable<GameActionScore> actionsToEnumerate = !fromActionId.HasValue ? actions : actions.EnumerateFrom(fromActionId.Value);

            foreach (GameActionScore action in actionsToEnumerate)
            {
                // Each action's running score is the previous one plus its own score delta. For
                // example, deltas +1/0, 0/0 and 0/+1 give 1-0, 1-0 and 1-1.
                currentScore += action.ScoreDelta;
                action.Score = currentScore;
            }
        }

        public Score GetScoreBeforeGameAction(Guid gameActionId)
        {
            // Walks backward from the action and skips the action itself. It takes the nearest
            // earlier entry that already has a running score, so entries not yet scored are passed
            // over.
            GameActionScore lastGameActionScore = actions
                .ReverseEnumerateFrom(gameActionId)
                .Skip(1)
                .FirstOrDefault(x => x.Score != null);

            // When no earlier scored action exists, as for the first action, the score before it
            // is zero.
            return lastGameActionScore == null ? Score.Zero : lastGameActionScore.Score;
        }
    }
}
