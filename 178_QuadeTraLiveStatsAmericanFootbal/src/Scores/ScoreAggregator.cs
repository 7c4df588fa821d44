/*
 * Keeps a running score for each fixture by listening to the action log's events. Scoring actions
 * that carry a delta are added to, updated in or removed from the fixture's ScoreValue, and
 * ScoreChanged is then raised with both teams' totals and the correlation id of the change. An
 * action nullified by a penalty is stored with Score.Zero rather than skipped, so later updates
 * and deletes still find its entry. GetTotalScore and GetPlayScore read the same per-fixture
 * values that the handlers change.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Scores
{
    public class ScoreAggregator : ReadModelAggregatorBase<ScoreValue>, IScoreService
    {
        public ScoreAggregator(IEventStreamSubscriber eventStreamSubscriber,
            ActionLogAggregator actionLogAggregator
        ) : base(eventStreamSubscriber)
        {
            Guard.ArgumentNotNull(actionLogAggregator, nameof(actionLogAggregator));
            // The handlers are attached for the aggregator's lifetime; none is ever detached in
            // this class.
            actionLogAggregator.ActionAddedAfter += ActionService_ActionAdded;
            actionLogAggregator.ActionUpdated += ActionService_ActionUpdated;
            actionLogAggregator.ActionsUpdated += ActionService_ActionsUpdated;
            actionLogAggregator.ActionDeleted += ActionService_ActionDeleted;
            actionLogAggregator.PlayDeleted += ActionService_PlayDeleted;
        }

        public event EventHandler<ScoreChangedEventArgs> ScoreChanged;

        private void ActionService_ActionAdded(object sender, GameActionAddedEventArgs e)
        {
            // Non-scoring actions and scoring actions without a delta are never stored, which is
            // why the update and delete handlers apply the same filter.
            if (!(e.GameAction is IScoringAction scoringAction) || scoringAction.ScoreDelta == null) return;
            var aggregatedValue = GetOrCreateAggregatedValue(e.FixtureId);
            // The cast assumes every scoring action is a PlayGameAction and throws
            // InvalidCastException otherwise; the play id is kept so a deleted play can remove its
            // actions.
            aggregatedValue.AddScoringAction(((PlayGameAction) e.GameAction).PlayId, e.GameAction.Id,
                scoringAction.NullifiedByPenalty ? Score.Zero : scoringAction.ScoreDelta);
            ScoreChanged?.Invoke(this,
                new ScoreChangedEventArgs(e.FixtureId, e.CorrelationId, aggregatedValue.Score.TeamOneScore,
                    aggregatedValue.Score.TeamTwoScore));
        }

        private void ActionService_ActionUpdated(object sender, ActionLogChangedEventArgs e)
        {
            var scoringAction = e.GameAction as IScoringAction;
            if (scoringAction == null || scoringAction.ScoreDelta == null) return;
            var aggregatedValue = GetOrCreateAggregatedValue(e.FixtureId);
            // ScoreValue.UpdateScoringAction needs the id to have been added before, so an update
            // for an action never seen by the add handler throws.
            aggregatedValue.UpdateScoringAction(e.GameAction.Id,  scoringAction.NullifiedByPenalty ? Score.Zero : scoringAction.ScoreDelta);
            ScoreChanged?.Invoke(this,
                new ScoreChangedEventArgs(e.FixtureId, e.CorrelationId, aggregatedValue.Score.TeamOneScore,
                    aggregatedValue.Score.TeamTwoScore));
        }

        private void ActionService_ActionsUpdated(object sender, GameActionsUpdatedEventArgs e)
        {
            var actions = e.GameActions.Where(x =>
                x is IScoringAction).ToArray();
            // Only non-scoring batches return early; a batch whose scoring actions all have null
            // deltas still raises ScoreChanged with unchanged totals.
            if (!actions.Any()) return;
            var aggregatedValue = GetOrCreateAggregatedValue(e.FixtureId);
            foreach (var action in actions)
            {
                var scoringAction = (IScoringAction) action;
                if (scoringAction.ScoreDelta != null) 
                    aggregatedValue.UpdateScoringAction(action.Id, 
                        scoringAction.NullifiedByPenalty ? Score.Zero : scoringAction.ScoreDelta);
            }

            // Raised once per batch, after every delta has been applied, not once per action.
            ScoreChanged?.Invoke(this,
                new ScoreChangedEventArgs(e.FixtureId, e.CorrelationId, aggregatedValue.Score.TeamOneScore,
                    aggregatedValue.Score.TeamTwoScore));
        }

        private void ActionService_ActionDeleted(object sender, ActionLogChangedEventArgs e)
        {
            if (!(e.GameAction is IScoringAction scoringAction) || scoringAction.ScoreDelta == null) return;
            var aggregatedValue = GetOrCreateAggregatedValue(e.FixtureId);
            // An id that was never stored is ignored by RemoveScoringAction, but ScoreChanged is
            // still raised.
            aggregatedValue.RemoveScoringAction(e.GameAction.Id);
            ScoreChanged?.Invoke(this,
                new ScoreChangedEventArgs(e.FixtureId, e.CorrelationId, aggregatedValue.Score.TeamOneScore,
                    aggregatedValue.Score.TeamTwoScore));
        }

        public int GetTotalScore(string fixtureId, TeamId scoreOfTeamId)
        {
            // Only TeamOne and TeamTwo are mapped; any other TeamId value throws
            // ArgumentOutOfRangeException.
            switch (scoreOfTeamId)
            {
                case TeamId.TeamOne:
                    return GetOrCreateAggregatedValue(fixtureId).Score.TeamOneScore;
                case TeamId.TeamTwo:
                    return GetOrCreateAggregatedValue(fixtureId).Score.TeamTwoScore;
                default:
                    throw new ArgumentOutOfRangeException(nameof(scoreOfTeamId), scoreOfTeamId,
                        "TeamId not supported");
            }
        }

        public Score GetPlayScore(string fixtureId, Guid playId)
        {
            // Null when the play has no stored scoring action.
            return GetOrCreateAggregatedValue(fixtureId).GetPlayScore(playId);
        }

        private void ActionService_PlayDeleted(object sender, PlayDeletedEventArgs e)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(e.FixtureId);
            // The score is captured before removal so the event fires only when Score's !=
            // operator reports a difference, for example not when the deleted play scored nothing.
            var currentScore = aggregatedValue.Score;
            
            aggregatedValue.RemovePlayActions(e.Play.Id);
            if (currentScore != aggregatedValue.Score)
            {
                ScoreChanged?.Invoke(this,
                    new ScoreChangedEventArgs(e.FixtureId, e.CorrelationId, aggregatedValue.Score.TeamOneScore,
                        aggregatedValue.Score.TeamTwoScore));
            }
        }

        protected override ScoreValue CreateAggregatedValue(string fixtureId)
        {
            return new ScoreValue(fixtureId);
        }

        /// <summary>
        /// No ScoreChanged is raised after a rebuild, so listeners see only changes from later
        /// events.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ScoreValue aggregatedValue)
        {
            // ignore
        }
    }
}
