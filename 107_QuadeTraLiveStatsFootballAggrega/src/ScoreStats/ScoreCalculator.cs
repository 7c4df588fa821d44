/*
 * Computes live football scores for a fixture from the play-by-play log: the in-game total, the
 * total up to a given action, per-half breakdowns, shootout kick pairs and shootout tallies. Each
 * query rebuilds its result from PlayByPlayCalculator and PhaseAggregator on every call, and no
 * results are cached between calls. Regular scoring actions are summed through Sum or AddToTeam.
 * Shootout kicks count only when the outcome is a goal and the kick was not overturned. Per-phase
 * totals are first collected in a dictionary keyed by phase, then split into halves by phase
 * ranges taken from a HalvesProvider.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.Statistics;

namespace QuadeTra.LiveStats.Football.Aggregators.ScoreStats
{
    public class ScoreCalculator : IScoreCalculator
    {
        private readonly PlayByPlayCalculator playByPlayCalculator;
        private readonly PhaseAggregator phaseAggregator;

        public ScoreCalculator(PlayByPlayCalculator playByPlayCalculator, PhaseAggregator phaseAggregator)
        {
            this.playByPlayCalculator = playByPlayCalculator;
            this.phaseAggregator = phaseAggregator;
        }

        public Stats GetInGameScore(string fixtureId)
        {
            var scoringActions = playByPlayCalculator.GetSuccessfulScoringActions(fixtureId);
            return scoringActions.Sum();
        }

        public Stats GetInGameScoreAfterAction(string fixtureId, int gameActionId)
        {
            // The log, including phase actions, is cut by TakeWhileInclusive at the action with
            // gameActionId, so the score reflects the state right after that action. Non-scoring
            // and unsuccessful actions are dropped before summing.
            var log = playByPlayCalculator.GetPlayByPlayWithPhaseActions(fixtureId)
                .TakeWhileInclusive(a => a.Id != gameActionId)
                .OfType<ScoringAction>();
            var inGameScores = log.Where(s => s.IsSuccessful);
            return inGameScores.Sum();
        }

        public HalvesScores GetHalvesScores(string fixtureId)
        {
            // Every phase the fixture has starts at zero. Scoring in a phase missing from this
            // list fails the TryGetValue checks below and is ignored. ToDictionary throws if
            // GetPhases yields the same phase twice.
            var scores = phaseAggregator.GetPhases(fixtureId).ToDictionary(p => p, _ => Stats.Zero);

            foreach (var scoringAction in playByPlayCalculator.GetSuccessfulScoringActions(fixtureId))
            {
                if (scores.TryGetValue(scoringAction.Phase, out var currentScore))
                {
                    scores[scoringAction.Phase] = currentScore.AddToTeam(scoringAction.PointForTeam());
                }
            }

            // Shootout goals come from the kick list rather than the scoring actions, so they are
            // added in a separate pass. Missed and overturned kicks are already filtered out.
            foreach (var successfulPenaltyShootoutKick in GetSuccessfulPenaltyShootoutKicks(fixtureId))
            {
                if (scores.TryGetValue(successfulPenaltyShootoutKick.Phase, out var currentScore))
                {
                    scores[successfulPenaltyShootoutKick.Phase] = currentScore.AddToTeam(successfulPenaltyShootoutKick.Team);
                }
            }

            return CreateHalvesScore(scores, phaseAggregator.GetHalvesProvider(fixtureId));
        }

        public PairedPenaltyShootoutKicks[]? GetPenaltyShootout(string fixtureId)
        {
            // Null, not an empty array, marks a fixture with no shootout phase. A shootout phase
            // with no kicks yet gives an empty array.
            if (!phaseAggregator.GetPhases(fixtureId).Contains(Phase.PenaltyShootout))
            {
                return null;
            }

            return PairPenaltyShootoutKicks(fixtureId).ToArray();
        }

        public bool TryGetPenaltyShootoutScoreAfterKick(string fixtureId, int penaltyShootoutId, out Stats score)
        {
            // The running tally is rebuilt from the first kick on every call. It returns false
            // when the id is not among the kicks, and score is then left at its default.
            var penaltyShootoutKicksScores = GetPenaltyShootoutScoreAfterEachKick(GetPenaltyShootoutKicks(fixtureId));
            return penaltyShootoutKicksScores.TryGetValue(penaltyShootoutId, out score);
        }

        public bool TryGetPenaltyShootoutScoreIncludingOverturnedAfterKick(string fixtureId, int penaltyShootoutId, out Stats score)
        {
            // This variant keeps overturned kicks, so they get an entry. They still add nothing,
            // because PenaltyShootoutKickResultIsGoal rejects overturned kicks.
            var penaltyShootoutKicksScores = GetPenaltyShootoutScoreAfterEachKick(GetPenaltyShootoutKicksIncludingOverturned(fixtureId));
            return penaltyShootoutKicksScores.TryGetValue(penaltyShootoutId, out score);
        }

        public Stats GetPenaltyShootoutScore(string fixtureId)
        {
            if (!phaseAggregator.HasPenaltyShootout(fixtureId))
            {
                return Stats.Zero;
            }

            return GetPenaltyShootoutKicks(fixtureId)
                .Where(PenaltyShootoutKickResultIsGoal)
                .Aggregate(Stats.Zero, (current, penaltyKick) => current.AddToTeam(penaltyKick.Team));
        }

        public ScoringActionWithScore[] GetTyingGoals(string fixtureId)
        {
            return GetScoringActionsWithScores(fixtureId).Where(s => s.IsTying).ToArray();
        }

        private static HalvesScores CreateHalvesScore(Dictionary<Phase, Stats> scoresByHalves, HalvesProvider halvesProvider)
        {
            // Slices are inclusive ranges over Phase ordering. The second half runs from the phase
            // after the first half's last phase up to the last regular half, and extra time is
            // split the same way.
            var firstHalfLastPhase = halvesProvider.GetHalfOf(PhaseType.Regular);
            var firstExtraTimeHalfLastPhase = halvesProvider.GetHalfOf(PhaseType.ExtraTime);
            var firstHalfScores = GetScoresInPhaseOrEmpty(scoresByHalves, Phase.FirstHalf, firstHalfLastPhase);
            // A one-half format has no second half, so both second-half slots get empty arrays
            // instead of a range.
            var secondHalfScores = halvesProvider.NumberOfHalves == 1 ? Array.Empty<Stats>() : GetScoresInPhaseOrEmpty(scoresByHalves, firstHalfLastPhase.NextPhase(), halvesProvider.GetLastHalfOf(PhaseType.Regular));
            var extraTimeFirstHalfScores = GetScoresInPhaseOrEmpty(scoresByHalves, Phase.FirstHalfOfExtraTime, firstExtraTimeHalfLastPhase);
            var extraTimeSecondHalfScores = halvesProvider.NumberOfHalves == 1 ? Array.Empty<Stats>() : GetScoresInPhaseOrEmpty(scoresByHalves, firstExtraTimeHalfLastPhase.NextPhase(), halvesProvider.GetLastHalfOf(PhaseType.ExtraTime));
            // This is null when no shootout phase is among the fixture's phases.
            var penaltyScore = GetScoreInPhaseOrEmpty(scoresByHalves, Phase.PenaltyShootout);
            return new HalvesScores(firstHalfScores, secondHalfScores, extraTimeFirstHalfScores, extraTimeSecondHalfScores, penaltyScore);
        }

        private IEnumerable<PairedPenaltyShootoutKicks> PairPenaltyShootoutKicks(string fixtureId)
        {
            // Each kick carries the shootout score right after it, looked up by kick id.
            // GetPenaltyShootoutKicks is called twice here, so both calls must yield the same
            // kicks or the dictionary indexer throws.
            var scoresAfterEachPenaltyKick = GetPenaltyShootoutScoreAfterEachKick(GetPenaltyShootoutKicks(fixtureId));
            return TeamsValue.OfCollection(GetPenaltyShootoutKicks(fixtureId).ToArray())
                .SelectEachTeamValues(k => k.Team)
                .MapSelect(k => new PenaltyShootoutKickWithScore(k, scoresAfterEachPenaltyKick[k.Id]))
                .ZipWithDefault((teamOneKick, teamTwoKick) => new PairedPenaltyShootoutKicks(teamOneKick, teamTwoKick));
        }

        /// <summary>
        /// Builds a running tally in kick order in which every kick id, misses included, maps to
        /// the score after that kick. Example: kick 1 (team one, goal), kick 2 (team two, miss) and
        /// kick 3 (team two, goal) give 1 → one-nil, 2 → one-nil and 3 → one-one. A repeated id
        /// keeps the later score.
        /// </summary>
        private static Dictionary<int, Stats> GetPenaltyShootoutScoreAfterEachKick(IEnumerable<PenaltyShootoutKick> penaltyShootoutKicks)
        {
            var currentScore = Stats.Zero;
            var penaltyShootoutKicksScores = new Dictionary<int, Stats>();

            foreach (var penaltyKick in penaltyShootoutKicks)
            {
                if (PenaltyShootoutKickResultIsGoal(penaltyKick))
                {
                    currentScore = currentScore.AddToTeam(penaltyKick.Team);
                }

                penaltyShootoutKicksScores[penaltyKick.Id] = currentScore;
            }

            return penaltyShootoutKicksScores;
        }

        private static bool PenaltyShootoutKickResultIsGoal(PenaltyShootoutKick penaltyKick)
        {
            return penaltyKick.Outcome == Domain.Events.Penalties.PenaltyOutcome.Goal && !penaltyKick.IsOverturned;
        }

        private static Stats[] GetScoresInPhaseOrEmpty(Dictionary<Phase, Stats> scores, Phase from, Phase to)
        {
            // Both bounds are inclusive, so when from comes after to the result is empty.
            return scores.Where(kvp => kvp.Key >= from && kvp.Key <= to).Select(static kvp => kvp.Value).ToArray();
        }

        private static Stats? GetScoreInPhaseOrEmpty(Dictionary<Phase, Stats> scores, Phase phase)
        {
            return scores.TryGetValue(phase, out var score) ? score : null;
        }

        /// <summary>
        /// Lazily replays successful scoring actions. Each item's ScoreAfter is passed on as the
        /// next item's ScoreBefore, so every item carries the score on both sides of its action.
        /// </summary>
        private IEnumerable<ScoringActionWithScore> GetScoringActionsWithScores(string fixtureId)
        {
            var scoringActions = playByPlayCalculator.GetSuccessfulScoringActions(fixtureId);
            var lastScore = Stats.Zero;

            foreach (var scoringAction in scoringActions)
            {
                var summed = new ScoringActionWithScore(lastScore, scoringAction);
                lastScore = summed.ScoreAfter;
                yield return summed;
            }
        }

        private IEnumerable<PenaltyShootoutKick> GetSuccessfulPenaltyShootoutKicks(string fixtureId)
        {
            return GetPenaltyShootoutKicks(fixtureId)
                .Where(PenaltyShootoutKickResultIsGoal);
        }

        private IEnumerable<PenaltyShootoutKick> GetPenaltyShootoutKicks(string fixtureId)
        {
            return playByPlayCalculator.GetPenaltyShootoutKicks(fixtureId);
        }

        private IEnumerable<PenaltyShootoutKick> GetPenaltyShootoutKicksIncludingOverturned(string fixtureId)
        {
            return playByPlayCalculator.GetPenaltyShootoutKicksIncludingOverturned(fixtureId);
        }
    }
}
