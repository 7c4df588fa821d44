/*
 * Answers score queries for one fixture. It fetches the aggregated game, turns each logged action
 * into a plain GameAction or a Shot, and passes them to calculators or ShotsFilterer. Every public
 * method fetches and translates again, with no state kept between calls beyond the two injected
 * collaborators. Non-scoring actions are kept as plain GameActions, so action ids and their log
 * order stay available for id-window filtering, while shot queries select only the Shot instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using QuadeTra.LiveStats.Core;
using GameAction = QuadeTra.LiveStats.Basketball.ScoreCalculation.Models.GameAction;
using ScoringActionModel = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot.ScoringActionModel;
using QuadeTra.LiveStats.Basketball.SharedAggregators;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation
{
    public class ScoreService : IScoreProvider
    {
        private readonly IGameAggregator _gameAggregator;
        private readonly ScoringStatisticsCalculatorBase _scoringStatisticsCalculator;

        public ScoreService(IGameAggregator gameAggregator, ScoringStatisticsCalculatorBase scoringStatisticsCalculator)
        {
            _scoringStatisticsCalculator = scoringStatisticsCalculator;
            _gameAggregator = gameAggregator;
        }

        public ScoringStatistics GetScoringStatistics(string fixtureId, MatchTimeRange timeRange = null)
        {
            var aggregatedGame = _gameAggregator.GetAggregatedValue(fixtureId);
            GameAction[] gameActions = GetGameActions(aggregatedGame);
            // The statistics calculator also receives the game rules and the aggregate's latest
            // known game time.
            return _scoringStatisticsCalculator.CalculateScoringStatistics(gameActions.ToArray(), timeRange, aggregatedGame.GameSetup.GameRules, aggregatedGame.GetLatestKnownGameTime());
        }
        public List<ScoreWithPeriod> GetScoresByPeriod(string fixtureId, MatchTimeRange timeRange = null)
        {
            var aggregatedGame = _gameAggregator.GetAggregatedValue(fixtureId);
            // The period list comes from the game state's AllPeriods, not from the actions.
            return ScoresByPeriodCalculator.GetScoresByPeriod(GetGameActions(aggregatedGame), aggregatedGame.GameSetup.GameRules, aggregatedGame.GameState.AllPeriods, null);
        }

        public List<ScoreWithPeriod> GetScoresByInterval(string fixtureId)
        {
            var aggregatedGame = _gameAggregator.GetAggregatedValue(fixtureId);
            return ScoresByIntervalCalculator.GetScoresByInterval(GetGameActions(aggregatedGame), aggregatedGame.GameSetup.GameRules);
        }

        private static GameAction[] GetGameActions(SharedAggregators.GameValue gameValue)
        {
            // Translation keeps the action log's order, which the id-window filter in
            // GetScoreChange depends on.
            return gameValue.ActionLog.GetGameActions<SharedAggregators.ActionLogs.Models.Common.ActionBase.GameAction>().Select(a => Translate(a, gameValue.GameSetup.GameRules)).ToArray();
        }

        public Score GetCurrentScore(string fixtureId)
        {
            // Only made shots are summed, so each adds its full PointsIfMade.
            IEnumerable<Shot> shots = GetGameActions(_gameAggregator.GetAggregatedValue(fixtureId)).OfType<Shot>()
                .Where(s => s.Succeeded);
            var result = new Score();
            foreach (Shot shot in shots)
            {
                switch (shot.TeamId)
                {
                    case TeamIdDto.Team1:
                        result.Team1Score += shot.Points;
                        break;
                    case TeamIdDto.Team2:
                        result.Team2Score += shot.Points;
                        break;
                    // A made shot with any other team id makes the whole call throw.
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            return result;
        }

        public Score GetScoreChange(string fixtureId, int? fromActionId, int? toActionId)
        {
            var actions = GetGameActions(_gameAggregator.GetAggregatedValue(fixtureId));

            var result = new Score();
            // Covers actions strictly after fromActionId and before toActionId: with ids 1–5, from
            // 2 to 5 sums only the shots among 3 and 4. Missed shots add 0.
            foreach (var shot in ShotsFilterer.FilterShots(actions, fromActionId, toActionId))
            {
                shot.Apply(result);
            }
            // Returns a fresh copy of the totals.
            return new Score { Team1Score = result.Team1Score, Team2Score = result.Team2Score };
        }

        public QuarterByQuarterScoring GetQuarterByQuarterPlayerScorings(string fixtureId, MatchTimeRange timeRange)
        {
            var aggregatedGame = _gameAggregator.GetAggregatedValue(fixtureId);

            // Only shots inside the match-time range are used; Aggregate passes one
            // QuarterByQuarterScoring through ApplyShot for each shot.
            return ShotsFilterer.FilterShots(GetGameActions(aggregatedGame), timeRange, aggregatedGame.GameSetup.GameRules)
                .Aggregate(new QuarterByQuarterScoring(), ApplyShot);
        }

        private static QuarterByQuarterScoring ApplyShot(QuarterByQuarterScoring scoring, Shot shot)
        {
            // Missed shots (0 points) and shots with no player are not recorded.
            if (shot.Points > 0)
            {
                if (shot.PlayerId != null)
                {
                    scoring.Add(shot.TeamId, (long)shot.PlayerId, shot.Period, shot.Points);
                }
            }
            return scoring;
        }

        public Shots GetShots(string fixtureId, MatchTimeRange timeRange, long[] team1PlayerIds, long[] team2PlayerIds, bool includeMade, bool includeMissed, bool include2Pointers, bool include3Pointers, bool shotsByAllPlayersTeam1 = false, bool shotsByAllPlayersTeam2 = false)
        {
            var aggregatedGame = _gameAggregator.GetAggregatedValue(fixtureId);
            var gameActions = GetGameActions(aggregatedGame);
            // Materialised once, so both team filters below read the same array instead of
            // filtering the time range again.
            var shotsInRange = ShotsFilterer
                .FilterShots(gameActions, timeRange, aggregatedGame.GameSetup.GameRules).ToArray();

            var team1Shots = ShotsFilterer.FilterShots(shotsInRange, TeamIdDto.Team1, team1PlayerIds,
                includeMade, includeMissed, include2Pointers, include3Pointers, shotsByAllPlayersTeam1);
            var team2Shots = ShotsFilterer.FilterShots(shotsInRange, TeamIdDto.Team2, team2PlayerIds,
                includeMade, includeMissed, include2Pointers, include3Pointers, shotsByAllPlayersTeam2);

            // Select is lazy: ShotInfo objects are created each time the caller enumerates.
            var result = new Shots(team1Shots: team1Shots.Select(s => s.ToShotInfo()), team2Shots: team2Shots.Select(s => s.ToShotInfo()));

            return result;
        }

        public GameTime GetLatestKnownGameTime(string fixtureId)
        {
            var aggregatedGame = _gameAggregator.GetAggregatedValue(fixtureId);
            return new GameTime(aggregatedGame.GetLatestKnownGameTime(), aggregatedGame.GameSetup.GameRules);
        }

        private static GameAction Translate(SharedAggregators.ActionLogs.Models.Common.ActionBase.GameAction action, GameRulesInfoDto gameRules)
        {
            // Only scoring actions become Shots; the player id is null when the action has no
            // player.
            if (action is ScoringActionModel scoringAction)
            {
                return new Shot(
                    scoringAction.Id,
                    scoringAction.InGameTime,
                    scoringAction.TeamId,
                    scoringAction.Points,
                    gameRules,
                    scoringAction.Succeeded,
                    scoringAction.FieldLocation,
                    scoringAction.Player?.Id.LiveStatsId);
            }
            return new GameAction(
                    action.Id,
                    action.InGameTime,
                    gameRules);
        }
    }
}
