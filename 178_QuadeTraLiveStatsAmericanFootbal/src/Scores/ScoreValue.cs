/*
 * Holds one fixture's total Score and the scoring actions, keyed by action id, that make it up.
 * Each mutation adjusts Score by the affected deltas instead of resumming, so the total stays
 * equal to the sum of the stored deltas only if every change goes through these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Scores
{
    public class ScoreValue : AggregatedValueBase
    {
        private readonly Dictionary<Guid, ScoringAction> scoringActions = new Dictionary<Guid, ScoringAction>();

        public ScoreValue(string fixtureId)
        {
            FixtureId = fixtureId;
        }

        public Score Score { get; private set; }

        public void AddScoringAction(Guid playId, Guid id, Score scoreDelta)
        {
            // Dictionary.Add throws ArgumentException for an id already stored, so each action may
            // be added once.
            scoringActions.Add(id, new ScoringAction(playId, id, scoreDelta));
            Score += scoreDelta;
        }

        public void UpdateScoringAction(Guid id, Score scoreDelta)
        {
            // The indexer throws KeyNotFoundException for an unknown id. Subtracting the old delta
            // before adding the new one keeps the total consistent: a 13 to 3 total holding a
            // stored 6 to 0 delta becomes 7 to 3 when that delta is replaced by Score.Zero.
            var scoringAction = scoringActions[id];
            Score -= scoringAction.ScoreDelta;
            scoringAction.ScoreDelta = scoreDelta;
            Score += scoreDelta;
        }

        public void RemoveScoringAction(Guid id)
        {
            if (!scoringActions.TryGetValue(id, out var scoringAction)) return;
            Score -= scoringAction.ScoreDelta;
            scoringActions.Remove(id);
        }

        public void RemovePlayActions(Guid playId)
        {
            // ToArray takes a snapshot first, because removing entries while enumerating the
            // dictionary would throw InvalidOperationException.
            var playScoringActions = scoringActions.Where(x => 
                x.Value.PlayId == playId).ToArray();

            foreach (var scoringAction in playScoringActions)
                RemoveScoringAction(scoringAction.Value.Id);
        }

        public Score GetPlayScore(Guid playId)
        {
            // When nothing matches, LastOrDefault yields a default pair whose Value is null, so
            // the method returns null.
            return scoringActions.LastOrDefault(x => x.Value.PlayId == playId).Value?.ScoreDelta;
        }

        public override void StartRebootstrapping()
        {
            // Stored actions and the total are reset before the base call so the rebuild starts
            // from an empty score.
            scoringActions.Clear();
            Score = new Score();
            base.StartRebootstrapping();
        }
    }
}
