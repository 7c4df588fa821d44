/*
 * Builds the Altavan football PDF reports for a fixture. Each public method picks a generator from
 * the factory and a ReportSettings value that names the report and its header template.
 * CreateReport then renders the body, header and footer HTML concurrently and turns them into one
 * PDF. The composite reports (the per-phase play-by-play and the game book) start several report
 * tasks, wait for all of them and pass the results, in task-list order, to ReportsMerger. The
 * phase aggregator supplies the phases and the clock label shown in headers, and the game setup
 * aggregator supplies only the fallback end time for the game book.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Reporting;
using PhaseExtensions = QuadeTra.LiveStats.Football.ReportingService.Formatting.PhaseFormatExtensions;
using FootballTeamId = QuadeTra.LiveStats.Football.Domain.Events.TeamId;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    public sealed partial class AltavanReportCreator : IReportCreator
    {
        /// <summary>
        /// Queried for the fixture's phases, for whether the game has ended, and for the current
        /// and previous period; these drive both the per-phase reports and the header clock label.
        /// </summary>
        private readonly PhaseAggregator _phaseAggregator;
        /// <summary>
        /// Used only by GetGameEndTime, when the current period has no recorded end time.
        /// </summary>
        private readonly GameSetupAggregator _gameSetupAggregator;
        private readonly IReportGeneratorFactory _generatorFactory;
        private readonly ReportHeaderFooterGenerator _headerFooterGenerator;
        private readonly IReportPdfGenerator _htmlPdfConverter;

        public AltavanReportCreator(PhaseAggregator phaseAggregator, GameSetupAggregator gameSetupAggregator, IReportGeneratorFactory generatorFactory, ReportHeaderFooterGenerator headerFooterGenerator, IReportPdfGenerator htmlPdfConverter)
        {
            _phaseAggregator = phaseAggregator;
            _gameSetupAggregator = gameSetupAggregator;
            _generatorFactory = generatorFactory;
            _headerFooterGenerator = headerFooterGenerator;
            _htmlPdfConverter = htmlPdfConverter;
        }

        public Report CreateFullTimeReport(string fixtureId, TimeSpan gameTime)
        {
            throw new NotImplementedException("No full time report for soccer.");
        }

        public Report CreateHalfTimeReport(string fixtureId, TimeSpan gameTime)
        {
            throw new NotImplementedException("No half time report for soccer.");
        }

        public Report CreatePlayerTeamStatisticsReport(string fixtureId, TimeSpan gameTime)
        {
            var playerTeamStatisticsReportGenerator = _generatorFactory.CreatePlayerTeamStatisticsReportGenerator(gameTime, GetAvailableOfficials());
            // The header gets the same clock label as the box score header, which
            // GetFormattedCurrentGameTime builds from the phase state and gameTime.
            var reportSettings = ReportSettings.PlayerTeamStatistics(
                Resources.PlayerTeamStatisticsReport,
                "Reports.ReportHeader.AltavanFootballReportHeaderTemplate.cshtml",
                GetFormattedCurrentGameTime(fixtureId, gameTime));
            return CreateReport(fixtureId, playerTeamStatisticsReportGenerator, reportSettings);
        }

        public Report CreateTacticalLineUpReport(string fixtureId)
        {
            var reportSettings = ReportSettings.TacticalLineUp(
                Resources.TacticalReport,
                "Reports.ReportHeader.AltavanFootballReportHeaderTemplate.cshtml");
            return CreateTacticalLineUpReport(fixtureId, reportSettings);
        }

        public Report CreateSquadListReport(string fixtureId, FootballTeamId teamId)
        {
            var squadListReportGenerator = _generatorFactory.CreateSquadListReportGenerator(teamId);
            var reportSettings = ReportSettings.PlayerTeamStatistics(
                Resources.SquadListReport,
                "Reports.ReportHeader.AltavanFootballReportHeaderTemplate.cshtml");
            return CreateReport(fixtureId, squadListReportGenerator, reportSettings);
        }

        public Report CreateBoxScoreReport(string fixtureId, TimeSpan gameTime)
        {
            // The label may be Final or End of a period rather than a running clock, so the
            // settings also receive the raw gameTime separately.
            var formattedCurrentGameTime = GetFormattedCurrentGameTime(fixtureId, gameTime);
            var boxScoreSettings = ReportSettings.BoxScore(
                Resources.SoccerBoxScoreReport,
                "Reports.ReportHeader.AltavanReportHeaderTemplate.cshtml",
                formattedCurrentGameTime,
                gameTime);
            return CreateBoxScoreReport(fixtureId, boxScoreSettings);
        }

        public Report CreatePlayByPlayReport(string fixtureId)
        {
            var reportName = Resources.PlayByPlaySummary;
            var headerTemplateKey = "Reports.ReportHeader.AltavanPlayByPlayReportHeaderTemplate.cshtml";
            // Produces one play-by-play report per non-shootout phase and merges them into a
            // single report.
            return CreatePlayByPlayByPhasesReport(fixtureId, reportName, headerTemplateKey);
        }

        public Report CreateGameRosterReport(string fixtureId, FootballTeamId teamId)
        {
            var gameRosterReportGenerator = _generatorFactory.CreateGameRosterReportGenerator(teamId);
            var reportSettings = ReportSettings.GameRoster(
                Resources.AltavanGameRosterReport,
                "Reports.ReportHeader.AltavanRosterReportHeaderTemplate.cshtml");
            return CreateReport(fixtureId, gameRosterReportGenerator, reportSettings);
        }

        public Report CreateShotChartReport(string fixtureId, TimeSpan gameTime)
        {
            var formattedCurrentGameTime = GetFormattedCurrentGameTime(fixtureId, gameTime);
            var reportSettings = ReportSettings.ShotChart(
                Resources.ShotChartReport,
                "Reports.ReportHeader.AltavanFootballReportHeaderTemplate.cshtml",
                formattedCurrentGameTime);
            return CreateShotChartReport(fixtureId, reportSettings);
        }

        public Report CreateGameBookReport(string fixtureId)
        {
            // Without a given time, the game book runs to the game end time: the current period's
            // recorded end, or the end time the game setup gives for that phase.
            var gameEndTime = GetGameEndTime(fixtureId);
            return CreateGameBookReport(fixtureId, gameEndTime);
        }

        public Report CreateGameBookReport(string fixtureId, TimeSpan gameTime)
        {
            // The tasks are created cold so that all three are built before any runs. Their order
            // here is the order of the array handed to ReportsMerger: box score, then
            // play-by-play, then shot chart.
            var taskList = new List<Task<Report>>
            {
                new Task<Report>(() =>
                {
                    var boxScoreSettings = ReportSettings.BoxScore(
                        Resources.BoxScore,
                        "Reports.ReportHeader.AltavanGameBookReportHeaderTemplate.cshtml",
                        gameTime);
                    return CreateBoxScoreReport(fixtureId, boxScoreSettings);
                }),
                new Task<Report>(
                    () => CreatePlayByPlayWithBoxScoreByPhasesReport(
                        fixtureId,
                        gameTime,
                        Resources.PlayByPlay,
                        Resources.BoxScore,
                        "Reports.ReportHeader.AltavanGameBookReportHeaderTemplate.cshtml")),
                new Task<Report>(() =>
                {
                    var shotChartReportSettings = ReportSettings.ShotChart(
                        Resources.ShotChart,
                        "Reports.ReportHeader.AltavanGameBookReportHeaderTemplate.cshtml");
                    return CreateShotChartReport(fixtureId, shotChartReportSettings);
                }),
            };

            // A Task built with its constructor must be started; an unstarted task never
            // completes, and the Result wait below would block forever.
            taskList.ForEach(x => x.Start());

            var reportSettings = ReportSettings.GameBook(
                Resources.GameBook,
                "Reports.ReportHeader.AltavanGameBookReportHeaderTemplate.cshtml");

            // Task.WhenAll(...).Result blocks the calling thread until every part is done, and an
            // exception from any part surfaces here wrapped in an AggregateException.
            return ReportsMerger.Merge(Task.WhenAll(taskList).Result, reportSettings);
        }

        public Report CreateRefereeReport(string fixtureId, TimeSpan gameTime)
        {
            throw new NotImplementedException("No referee report for soccer");
        }

        public void PreLoadTemplates()
        {
            // ToArray builds every generator before the first PreLoadTemplate call, so an
            // exception while building any generator stops preloading before any template is
            // loaded.
            foreach (var generator in CreateGeneratorsToPreLoad().ToArray())
            {
                generator.PreLoadTemplate();
            }

            // Header and footer templates are loaded after all the report body templates.
            _headerFooterGenerator.PreLoadTemplates();
        }

        private Report CreateBoxScoreReport(string fixtureId, ReportSettings reportSettings)
        {
            var boxScoreReportGenerator = _generatorFactory.CreateBoxScoreReportGenerator(reportSettings);
            return CreateReport(fixtureId, boxScoreReportGenerator, reportSettings);
        }

        private Report CreateTacticalLineUpReport(string fixtureId, ReportSettings reportSettings)
        {
            var tacticalLineUpReportGenerator = _generatorFactory.CreateTacticalLineUpReportGenerator(GetAvailableOfficials());
            return CreateReport(fixtureId, tacticalLineUpReportGenerator, reportSettings);
        }

        private Report CreateShotChartReport(string fixtureId, ReportSettings reportSettings)
        {
            var shotChartReportGenerator = _generatorFactory.CreateShotChartReportGenerator();
            return CreateReport(fixtureId, shotChartReportGenerator, reportSettings);
        }

        private Report CreatePlayByPlayReport(string fixtureId, ReportSettings reportSettings)
        {
            var playByPlayReportGenerator = _generatorFactory.CreatePlayByPlayReportGenerator(reportSettings);
            return CreateReport(fixtureId, playByPlayReportGenerator, reportSettings);
        }

        private Report CreatePlayByPlayByPhasesReport(string fixtureId, string reportName, string headerTemplateKey)
        {
            // Shootout phases get no play-by-play page. The phase list is materialised once and
            // then mapped to one cold task per phase whose settings carry that phase, so the
            // merged order follows GetPhases.
            var taskList = _phaseAggregator
                .GetPhases(fixtureId)
                .Where(p => p.Type != Domain.Events.Phases.PhaseType.Shootout)
                .ToList()
                .Select(phase => ReportSettings.PlayByPlay(reportName, headerTemplateKey, phase))
                .Select(
                    reportSettings => new Task<Report>(
                        () => CreatePlayByPlayReport(fixtureId, reportSettings)))
                .ToList();

            taskList.ForEach(x => x.Start());

            // The merged report uses settings without a phase, so its type and name are those of
            // the whole play-by-play rather than of one period.
            var reportSettingsGeneral = ReportSettings.PlayByPlay(reportName, headerTemplateKey);

            // With no non-shootout phases the list is empty, WhenAll completes at once and Merge
            // receives an empty array.
            return ReportsMerger.Merge(Task.WhenAll(taskList).Result, reportSettingsGeneral);
        }

        private Report CreatePlayByPlayWithBoxScoreByPhasesReport(
            string fixtureId,
            TimeSpan gameTime,
            string playByPlayName,
            string boxScoreName,
            string headerTemplateKey)
        {
            var phases = _phaseAggregator.GetPhases(fixtureId)
                                         .Where(p => p.Type != Domain.Events.Phases.PhaseType.Shootout).ToList();
            var taskList = new List<Task<Report>>();

            foreach (var phase in phases)
            {
                var playByPlaySettings = ReportSettings.PlayByPlay(playByPlayName, headerTemplateKey, phase);
                var reportTask = new Task<Report>(() => CreatePlayByPlayReport(fixtureId, playByPlaySettings));
                taskList.Add(reportTask);

                // Only the first half gets a box score, placed right after its play-by-play. For
                // phases first half and second half, the list becomes first-half play-by-play,
                // first-half box score, then second-half play-by-play.
                if (phase == Phase.FirstHalf)
                {
                    var formattedCurrentGameTime = GetFormattedCurrentGameTime(fixtureId, gameTime);
                    // These box score settings are scoped to this phase and carry both the current
                    // clock label and the raw gameTime.
                    var boxScoreSettings = ReportSettings.BoxScore(boxScoreName, headerTemplateKey, formattedCurrentGameTime, gameTime, phase);
                    var boxScoreTask = new Task<Report>(() => CreateBoxScoreReport(fixtureId, boxScoreSettings));
                    taskList.Add(boxScoreTask);
                }
            }

            taskList.ForEach(x => x.Start());

            var reportSettingsGeneral = ReportSettings.PlayByPlay(playByPlayName, headerTemplateKey);
            return ReportsMerger.Merge(Task.WhenAll(taskList).Result, reportSettingsGeneral);
        }

        /// <summary>
        /// Body, header and footer rendering are all started before any is awaited. WaitAll
        /// rethrows any failure as an AggregateException before the PDF step runs. The Report takes
        /// its type and name from the settings, so a merged report gets those of the general
        /// settings it was merged with.
        /// </summary>
        private Report CreateReport(string fixtureId, ReportGeneratorBase generator, ReportSettings reportSettings)
        {
            var reportHtmlTask = generator.GenerateReportHtml(fixtureId);
            var headerHtmlTask = _headerFooterGenerator.GenerateReportHeaderHtml(fixtureId, reportSettings);
            // Every Altavan report shares this footer template; only the header template varies by
            // report.
            var footerHtmlTask = _headerFooterGenerator.GenerateReportFooterHtml(fixtureId, "Reports.ReportFooter.AltavanReportFooterTemplate.cshtml");
            Task.WaitAll(reportHtmlTask, headerHtmlTask, footerHtmlTask);

            // The converter receives the header, footer and body, in that order.
            var byteArray = _htmlPdfConverter.GeneratePdfReport(headerHtmlTask.Result, footerHtmlTask.Result, reportHtmlTask.Result);
            return new Report(reportSettings.Type, reportSettings.Name, byteArray);
        }

        private IEnumerable<ReportGeneratorBase> CreateGeneratorsToPreLoad()
        {
            // Each report kind gets one generator, built with fixed arguments (zero game time, the
            // first half, team two) so that its template can be preloaded.
            yield return _generatorFactory.CreateBoxScoreReportGenerator(
                ReportSettings.BoxScore(
                    Resources.SoccerBoxScoreReport,
                    "Reports.ReportHeader.AltavanReportHeaderTemplate.cshtml",
                    TimeSpan.Zero));
            yield return _generatorFactory.CreatePlayByPlayReportGenerator(
                ReportSettings.PlayByPlay(
                    Resources.PlayByPlaySummary,
                    "Reports.ReportHeader.AltavanPlayByPlayReportHeaderTemplate.cshtml",
                    Phase.FirstHalf));
            yield return _generatorFactory.CreateShotChartReportGenerator();
            yield return _generatorFactory.CreatePlayerTeamStatisticsReportGenerator(TimeSpan.Zero, GetAvailableOfficials());
            yield return _generatorFactory.CreateTacticalLineUpReportGenerator(GetAvailableOfficials());
            yield return _generatorFactory.CreateGameRosterReportGenerator(FootballTeamId.TeamTwo);
            yield return _generatorFactory.CreateSquadListReportGenerator(FootballTeamId.TeamTwo);
        }

        private string GetFormattedCurrentGameTime(string fixtureId, TimeSpan gameTime)
        {
            // Once the game has ended the label is Final, whatever gameTime is.
            var isGameEnded = _phaseAggregator.IsGameEnded(fixtureId);
            if (isGameEnded)
            {
                return "Final";
            }

            var currentPeriod = _phaseAggregator.GetCurrentPeriod(fixtureId);
            // A period that is only set up, other than the first half, has not started yet, so the
            // label describes the previous period instead. For example, with the second half set
            // up, the period returned by GetPreviousPeriod is used, and unless it is still in
            // progress the label becomes End of followed by its numbered name.
            var periodState = currentPeriod.State == PeriodState.Setuped && currentPeriod.Id != Phase.FirstHalf
                                ? _phaseAggregator.GetPreviousPeriod(fixtureId, currentPeriod.Id)
                                : currentPeriod;

            var isPeriodState = periodState.State == PeriodState.InProgress;
            var period = PhaseExtensions.ToNumberedFormat(periodState.Id);
            // A shootout in progress shows only the period name, with no clock.
            if (Equals(periodState.Id.Type, Domain.Events.Phases.PhaseType.Shootout) && isPeriodState)
            {
                return period;
            }

            // The first half shows a running clock even while it is only set up, since there is no
            // earlier period whose end could be reported.
            if (Equals(periodState.Id, Phase.FirstHalf) && periodState.State.In(PeriodState.Setuped, PeriodState.InProgress))
            {
                return period + " at " + Formatter.ToMinutesAndSeconds("{0:00}:{1:00}", gameTime);
            }

            // Any other period shows the clock only while it is in progress; a set-up or finished
            // period gives End of and the period name.
            return isPeriodState ? period + " at " + Formatter.ToMinutesAndSeconds("{0:00}:{1:00}", gameTime) : "End of " + period;
        }

        private TimeSpan GetGameEndTime(string fixtureId)
        {
            var period = _phaseAggregator.GetCurrentPeriod(fixtureId);
            // EndedTime is null until the period has ended; in that case the end time comes from
            // the game setup's phase end time provider for that period's phase.
            return period.EndedTime ?? _gameSetupAggregator.GetPhaseEndTimesProvider(fixtureId).GetPhaseEndTime(period.Id);
        }
    }
}
