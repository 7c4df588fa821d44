/*
 * Builds report generators, a new instance on each call, all wired with the shared aggregators,
 * calculators and Razor engine the factory holds. Per-report inputs such as current game time,
 * available officials, team id or phase are set through object initializers after construction.
 * The box score generator additionally receives the players-on-pitch aggregator and the player
 * play-time calculator. The play-by-play generator receives only the players-on-pitch aggregator,
 * and the rest take the common set that ReportGeneratorBase expects. The box score and
 * play-by-play methods check their settings and throw ArgumentException before building anything.
 */
using System;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.ReportingService.Reports.FullTimeReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.HalfTimeReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanBoxScoreReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanGameRosterReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.PlayerTeamStatisticsReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.RefereeReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.ShotChartReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.SquadListReport;
using QuadeTra.LiveStats.Football.ReportingService.Reports.TacticalLineUpReport;
using RazorLight;
using QuadeTra.LiveStats.Football.ReportingService.Properties;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    /// <summary>
    /// ReportGeneratorBase keeps per-call state on the instance, so handing out a fresh generator
    /// for every request keeps two reports from sharing a FixtureId or ReportData.
    /// </summary>
    public sealed class ReportGeneratorFactory : IReportGeneratorFactory
    {
        #region Fields

        private readonly ReportDataAggregator _reportDataAggregator;
        private readonly GameSetupAggregator _gameSetupAggregator;
        private readonly BoxStatsCalculator _boxStatsCalculator;
        private readonly PlayByPlayCalculator _playByPlayCalculator;
        private readonly ScoreCalculator _scoreCalculator;
        private readonly PlayersOnPitchAggregator _playersOnPitchAggregator;
        private readonly PhaseAggregator _phaseAggregator;
        private readonly PlayerPlayTimeCalculator _playerPlayTimeCalculator;
        private readonly IRazorLightEngine _engine;

        #endregion

        #region Constructors

        /// <summary>
        /// Dependencies are stored as given and none is checked for null here, so a null one only
        /// fails once a generator uses it.
        /// </summary>
        public ReportGeneratorFactory(ReportDataAggregator reportDataAggregator, GameSetupAggregator gameSetupAggregator,
             BoxStatsCalculator boxStatsCalculator, PlayByPlayCalculator playByPlayCalculator, ScoreCalculator scoreCalculator,
             PlayersOnPitchAggregator playersOnPitchAggregator, PhaseAggregator phaseAggregator, PlayerPlayTimeCalculator playerPlayTimeCalculator, IRazorLightEngine engine)
        {
            _reportDataAggregator = reportDataAggregator;
            _gameSetupAggregator = gameSetupAggregator;
            _boxStatsCalculator = boxStatsCalculator;
            _playByPlayCalculator = playByPlayCalculator;
            _scoreCalculator = scoreCalculator;
            _playersOnPitchAggregator = playersOnPitchAggregator;
            _phaseAggregator = phaseAggregator;
            _playerPlayTimeCalculator = playerPlayTimeCalculator;
            _engine = engine;
        }

        #endregion

        #region Implementation of IReportGeneratorFactory

        /// <summary>
        /// The generator keeps a reference to the caller's availableOfficials array rather than a
        /// copy, so later changes to that array are visible to the generator.
        /// </summary>
        public FullTimeReportGenerator CreateFullTimeReportGenerator(TimeSpan currentGameTime, OfficialType[] availableOfficials)
        {
            return
                new FullTimeReportGenerator(_reportDataAggregator, _gameSetupAggregator, _boxStatsCalculator, _playByPlayCalculator,
                    _scoreCalculator, _phaseAggregator, _engine)
                {
                    CurrentGameTime = currentGameTime,
                    AvailableOfficials = availableOfficials
                };
        }

        public HalfTimeReportGenerator CreateHalfTimeReportGenerator(TimeSpan currentGameTime, OfficialType[] availableOfficials)
        {
            return
                new HalfTimeReportGenerator(_reportDataAggregator, _gameSetupAggregator, _boxStatsCalculator, _playByPlayCalculator,
                    _scoreCalculator, _phaseAggregator, _engine)
                {
                    CurrentGameTime = currentGameTime,
                    AvailableOfficials = availableOfficials
                };
        }

        public PlayerTeamStatisticsReportGenerator CreatePlayerTeamStatisticsReportGenerator(TimeSpan currentGameTime, OfficialType[] availableOfficials)
        {
            return
                new PlayerTeamStatisticsReportGenerator(_reportDataAggregator, _gameSetupAggregator, _boxStatsCalculator,
                    _playByPlayCalculator, _scoreCalculator, _phaseAggregator, _engine)
                {
                    CurrentGameTime = currentGameTime,
                    AvailableOfficials = availableOfficials
                };
        }

        /// <summary>
        /// Line-up reports receive only the officials list; no game time is set.
        /// </summary>
        public TacticalLineUpReportGenerator CreateTacticalLineUpReportGenerator(OfficialType[] availableOfficials)
        {
            return
                new TacticalLineUpReportGenerator(_reportDataAggregator, _gameSetupAggregator, _boxStatsCalculator, _playByPlayCalculator,
                    _scoreCalculator, _phaseAggregator, _engine)
                {
                    AvailableOfficials = availableOfficials
                };
        }

        /// <summary>
        /// Scoped to one team through TeamId; neither officials nor game time are set.
        /// </summary>
        public SquadListReportGenerator CreateSquadListReportGenerator(TeamId teamId)
        {
            return
                new SquadListReportGenerator(_reportDataAggregator, _gameSetupAggregator, _boxStatsCalculator, _playByPlayCalculator,
                    _scoreCalculator, _phaseAggregator, _engine)
                {
                    TeamId = teamId
                };
        }

        /// <summary>
        /// A missing CurrentGameTime is rejected with an ArgumentException carrying a resource
        /// message, because the generator's CurrentGameTime is read through .Value below. Phase is
        /// not checked here and is copied as is.
        /// </summary>
        public AltavanBoxScoreReportGenerator CreateBoxScoreReportGenerator(ReportSettings reportSettings)
        {
            if (!reportSettings.CurrentGameTime.HasValue)
            {
                throw new ArgumentException(Resources.BoxScoreError_GameTimeEmpty);
            }

            return
                new AltavanBoxScoreReportGenerator(_reportDataAggregator, _gameSetupAggregator, _boxStatsCalculator, _playByPlayCalculator,
                    _scoreCalculator, _playersOnPitchAggregator, _phaseAggregator, _playerPlayTimeCalculator, _engine)
                {
                    CurrentGameTime = reportSettings.CurrentGameTime.Value,
                    ReportPhase = reportSettings.Phase,
                };
        }

        public AltavanPlayByPlayReportGenerator CreatePlayByPlayReportGenerator(ReportSettings reportSettings)
        {
            // A null Phase throws ArgumentException before construction; game time is not required
            // for this report.
            if (reportSettings.Phase is null)
            {
                throw new ArgumentException(Resources.PlayByPlayError_PhaseEmpty);
            }

            return
                new AltavanPlayByPlayReportGenerator(_reportDataAggregator, _gameSetupAggregator, _boxStatsCalculator,
                    _playByPlayCalculator, _scoreCalculator, _playersOnPitchAggregator, _phaseAggregator, _engine)
                {
                    ReportPhase = reportSettings.Phase,
                };
        }

        /// <summary>
        /// Same team scoping as the squad list, built on its own generator type.
        /// </summary>
        public AltavanGameRosterReportGenerator CreateGameRosterReportGenerator(TeamId teamId)
        {
            return
                new AltavanGameRosterReportGenerator(_reportDataAggregator, _gameSetupAggregator, _boxStatsCalculator,
                    _playByPlayCalculator, _scoreCalculator, _phaseAggregator, _engine)
                {
                    TeamId = teamId
                };
        }

        /// <summary>
        /// No properties are set after construction, so this generator runs on the shared
        /// dependencies and the fixture id passed later.
        /// </summary>
        public ShotChartReportGenerator CreateShotChartReportGenerator()
        {
            return
                new ShotChartReportGenerator(_reportDataAggregator, _gameSetupAggregator, _boxStatsCalculator, _playByPlayCalculator,
                    _scoreCalculator, _phaseAggregator, _engine);
        }

        /// <summary>
        /// Only AvailableOfficials is set on this generator.
        /// </summary>
        public RefereeReportGenerator CreateRefereeReportGenerator(TimeSpan currentGameTime, OfficialType[] availableOfficials)
        {
            return
                new RefereeReportGenerator(_reportDataAggregator, _gameSetupAggregator, _boxStatsCalculator, _playByPlayCalculator,
                    _scoreCalculator, _phaseAggregator, _engine)
                {
                    AvailableOfficials = availableOfficials,
                };
        }

        #endregion
    }
}
