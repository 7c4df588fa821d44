/*
 * Assembles the data model for the box-score report of one fixture. GetReportData reads the
 * aggregated game state and then pulls, for the requested time range, the scoring statistics,
 * major fouls, total and per-period box scores and per-period scores. It wraps these with both
 * teams' details in a BoxScoreReportModel. Team win/loss records are turned on and updated only
 * when the game is completed and the range covers the whole match. The provider keeps no state
 * between calls beyond its three injected services.
 */
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Synchronization.Time;
using BoxScoreModel = QuadeTra.LiveStats.Basketball.BoxScore.Model;
using Aggregators = QuadeTra.LiveStats.Basketball.Aggregators;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.BoxScore
{
    public sealed class AltavanBoxScoreDataProvider
    {
        private readonly IGameAggregator _gameStateAggregator;
        private readonly ScoreService _scoreService;
        private readonly BoxScoreService _boxScoreAggregator;

        public AltavanBoxScoreDataProvider(IGameAggregator gameStateAggregator,
            ScoreService scoreService,
            BoxScoreService boxScoreAggregator)
        {
            _gameStateAggregator = gameStateAggregator;
            _scoreService = scoreService;
            _boxScoreAggregator = boxScoreAggregator;
        }

        /// <summary>
        /// matchTimeRange may be null, and the record check below treats null as the whole match;
        /// every service call receives the range unchanged.
        /// </summary>
        public BoxScoreReportModel GetReportData(string fixtureId, Aggregators.Common.MatchTimeRange matchTimeRange, NamesFormat namesFormat)
        {
            GameValue game = _gameStateAggregator.GetAggregatedValue(fixtureId);
            var team1Details = new TeamDetailsModel(game.GameSetup.TeamOne.Details);
            var team2Details = new TeamDetailsModel(game.GameSetup.TeamTwo.Details);
            var scoring = _scoreService.GetScoringStatistics(fixtureId, matchTimeRange);
            IEnumerable<BoxScoreModel.MajorFoul> majorFouls = _boxScoreAggregator.GetMajorFouls(fixtureId, matchTimeRange);
            var boxScoreData = _boxScoreAggregator.GetBoxScoreWithPeriodBoxScores(fixtureId, matchTimeRange, true);
            var periodScores = _scoreService.GetScoresByPeriod(fixtureId, matchTimeRange);
            // The report name passed here is fixed, and the generation time comes from the
            // synchronized clock rather than the local one.
            var gameDetails = game.ToGameDetailsModel("AltavanBoxScore", SynchronizedDateTime.GetUtcNow(), namesFormat, matchTimeRange);

            var reportModel = new BoxScoreReportModel(
                boxScore: boxScoreData.Total,
                periodBoxScores: boxScoreData.PeriodBoxScores,
                scoringStats: scoring,
                team1Details: team1Details,
                team2Details: team2Details,
                namesFormat: namesFormat,
                majorFouls: majorFouls,
                periodScores: periodScores,
                gameDetails: gameDetails)
            {
                IncludeConferenceRecord = game.GameSetup.IsConferenceGame
            };

            var lastStartedPeriod = game.GameState.LastStartedPeriod;

            // Both conditions must hold, so for a completed game viewed over a partial range
            // ShowTeamRecord stays false and the records are left unchanged.
            if (game.GameState.MatchInfo.IsCompleted
                && (matchTimeRange is null || matchTimeRange.IsFullMatch(game.GameSetup.GameRules.PeriodLength, lastStartedPeriod.Period, lastStartedPeriod.FinishTime)))
            {
                reportModel.ShowTeamRecord = true;
                // UpdateTeamRecord changes the team details held by this model, so it runs once,
                // after the model has been built.
                reportModel.UpdateTeamRecord(game.GameSetup.IsConferenceGame);
            }

            return reportModel;
        }
    }
}
