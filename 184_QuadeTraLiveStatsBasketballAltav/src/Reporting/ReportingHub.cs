/*
 * SignalR hub that clients call to build report PDFs for a fixture, read report settings, print
 * reports and save reports to disk. Each Create method passes a lambda to GenerateReport, which
 * runs it on the thread pool. Failures are logged there and turned into a generic hub failure.
 * Most time-based reports first load the fixture's game rules so the request can turn its period
 * and time selection into a MatchTimeRange. The Create methods return no report bytes to the
 * caller; ReportingHubBroadcaster sends generated reports to clients when ReportsManager raises
 * ReportGenerated.
 */
using QuadeTra.LiveStats.Infrastructure.SignalR;
using RequestMetadata = QuadeTra.LiveStats.Hubs.RequestMetadata;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.Logging;
using System;
using System.IO;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Properties;
using LanguageDto = QuadeTra.LiveStats.DataContracts.LanguageDto;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    using Microsoft.AspNet.SignalR;

    /// <summary>
    /// Holds no per-call state of its own. ASP.NET SignalR creates a hub instance for each
    /// invocation, so the injected ReportsManager and file writer carry everything that outlives a
    /// call.
    /// </summary>
    public class ReportingHub : Hub<IReportingHubClient>
    {
        /// <summary>
        /// Static, so one logger is shared by every hub instance rather than created per
        /// invocation.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<ReportingHub>();

        private readonly ReportsManager reportsManager;
        private readonly IReportFileWriter reportFileWriter;

        /// <summary>
        /// Both dependencies are stored as given and used by every hub method; no null check is
        /// made here.
        /// </summary>
        public ReportingHub(ReportsManager reportsManager, IReportFileWriter reportFileWriter)
        {
            this.reportsManager = reportsManager;
            this.reportFileWriter = reportFileWriter;
        }

        /// <summary>
        /// Builds the settings in four separate manager calls, each keyed by the fixture id.
        /// </summary>
        public ReportsSettingsViewModel GetReportsSettings(RequestMetadata requestMetadata, string fixtureId)
        {
            // The first argument is passed as null, so the language comes from the fixture id
            // alone and not from anything in this request.
            var language = reportsManager.DetermineReportsLanguage(null, fixtureId);
            return new ReportsSettingsViewModel
            {
                Language = language,
                BoxScoreType = reportsManager.GetConfiguredBoxScoreType(fixtureId),
                NamesFormat = reportsManager.GetConfiguredNamesFormat(fixtureId),
                IsAllowedToChangeNamesFormat = reportsManager.IsChangingOfNamesFormatAllowed(fixtureId)
            };
        }

        /// <summary>
        /// The standard box score always includes efficiency; only the box-score type differs from
        /// the Altavel and Advanced variants.
        /// </summary>
        public async Task CreateBoxScoreReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
        {
            await GenerateReport(
                () =>
                {
                    var gameRules = reportsManager.GetGameRules(request.FixtureId);
                    // Game rules must be fetched first because the request needs them to build its
                    // MatchTimeRange. An unset PersonNameFormat falls back to the enum's default
                    // (zero) value through GetValueOrDefault.
                    var matchTimeRange = request.GetMatchTimeRange(gameRules);
                    reportsManager.CreateBoxScorePdf(
                        fixtureId: request.FixtureId,
                        language: request.Language,
                        nameFormat: request.PersonNameFormat.GetValueOrDefault(),
                        matchTimeRange,
                        boxScoreType: BoxScoreType.Standard,
                        includeEfficiency: true
                    );
                });
        }

        /// <summary>
        /// The only box-score variant where the caller decides whether efficiency is included.
        /// </summary>
        public async Task CreateAltavelBoxScoreReport(RequestMetadata requestMetadata, ReportRequestViewModel request, bool includeEfficiency)
        {
            await GenerateReport(
                () =>
                {
                    var gameRules = reportsManager.GetGameRules(request.FixtureId);
                    var matchTimeRange = request.GetMatchTimeRange(gameRules);
                    reportsManager.CreateBoxScorePdf(
                        fixtureId: request.FixtureId,
                        language: request.Language,
                        nameFormat: request.PersonNameFormat.GetValueOrDefault(),
                        matchTimeRange,
                        boxScoreType: BoxScoreType.Altavel,
                        includeEfficiency: includeEfficiency
                    );
                }
            );
        }

        /// <summary>
        /// Same flow as CreateBoxScoreReport with BoxScoreType.Advanced; efficiency is always
        /// included.
        /// </summary>
        public async Task CreateAdvancedBoxScoreReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
        {
            await GenerateReport(
                () =>
                {
                    var gameRules = reportsManager.GetGameRules(request.FixtureId);
                    var matchTimeRange = request.GetMatchTimeRange(gameRules);
                    reportsManager.CreateBoxScorePdf(
                        fixtureId: request.FixtureId,
                        language: request.Language,
                        nameFormat: request.PersonNameFormat.GetValueOrDefault(),
                        matchTimeRange,
                        boxScoreType: BoxScoreType.Advanced,
                        includeEfficiency: true
                    );
                }
            );
        }

        /// <summary>
        /// Full play-by-play: scoringPbP is false, unlike CreatePlayByPlayScoringReport, which is
        /// otherwise identical.
        /// </summary>
        public async Task CreatePlayByPlayReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
        {
            await GenerateReport(
                () =>
                {
                    var gameRules = reportsManager.GetGameRules(request.FixtureId);
                    var matchTimeRange = request.GetMatchTimeRange(gameRules);
                    reportsManager.CreatePlayByPlayPdf(
                        fixtureId: request.FixtureId,
                        language: request.Language,
                        nameFormat: request.PersonNameFormat.GetValueOrDefault(),
                        matchTimeRange,
                        scoringPbP: false
                    );
                });
        }

        /// <summary>
        /// Same as CreatePlayByPlayReport but with scoringPbP set to true.
        /// </summary>
        public async Task CreatePlayByPlayScoringReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
        {
            await GenerateReport(
                () =>
                {
                    var gameRules = reportsManager.GetGameRules(request.FixtureId);
                    var matchTimeRange = request.GetMatchTimeRange(gameRules);
                    reportsManager.CreatePlayByPlayPdf(
                        fixtureId: request.FixtureId,
                        language: request.Language,
                        nameFormat: request.PersonNameFormat.GetValueOrDefault(),
                        matchTimeRange,
                        scoringPbP: true
                    );
                });
        }

        /// <summary>
        /// Takes only a fixture id, so the client cannot choose language, names format or time
        /// range.
        /// </summary>
        public async Task CreateScoresheet(RequestMetadata requestMetadata, string fixtureId)
        {
            await GenerateReport(
                () =>
                {
                    // Language and names format are fixed to English and International for every
                    // scoresheet.
                    reportsManager.CreateScoresheetPdf(
                        fixtureId: fixtureId,
                        language: LanguageDto.English,
                        nameFormat: NamesFormat.International
                    );
                });
        }

        /// <summary>
        /// Restricted to the requested match time range, like the box-score and play-by-play
        /// reports.
        /// </summary>
        public async Task CreateQuarterByQuarterScoringReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
        {
            await GenerateReport(
                () =>
                {
                    var gameRules = reportsManager.GetGameRules(request.FixtureId);
                    var matchTimeRange = request.GetMatchTimeRange(gameRules);
                    reportsManager.CreateQuarterByQuarterPdf(
                        fixtureId: request.FixtureId,
                        language: request.Language,
                        nameFormat: request.PersonNameFormat.GetValueOrDefault(),
                        matchTimeRange
                    );
                }
            );
        }

        /// <summary>
        /// Passes the per-team player id lists and the four shot filters (two-pointers,
        /// three-pointers, made, missed) straight from the request. CreateShotAreasReport takes the
        /// same inputs.
        /// </summary>
        public async Task CreateShotChartReport(RequestMetadata requestMetadata, ShotChartReportRequestViewModel request)
        {
            await GenerateReport(() =>
            {
                var gameRules = reportsManager.GetGameRules(request.FixtureId);
                var matchTimeRange = request.GetMatchTimeRange(gameRules);
                reportsManager.CreateShotChartPdf(
                    fixtureId: request.FixtureId,
                    language: request.Language,
                    nameFormat: request.PersonNameFormat.GetValueOrDefault(),
                    matchTimeRange,
                    request.Team1PlayerIds,
                    request.Team2PlayerIds,
                    request.Show2Pointers, request.Show3Pointers, request.ShowMade, request.ShowMissed
                );
            });
        }

        /// <summary>
        /// Same inputs as CreateShotChartReport; only the manager method that renders the PDF
        /// differs.
        /// </summary>
        public async Task CreateShotAreasReport(RequestMetadata requestMetadata, ShotChartReportRequestViewModel request)
        {
            await GenerateReport(() =>
            {
                var gameRules = reportsManager.GetGameRules(request.FixtureId);
                var matchTimeRange = request.GetMatchTimeRange(gameRules);
                reportsManager.CreateShotAreasPdf(
                    fixtureId: request.FixtureId,
                    language: request.Language,
                    nameFormat: request.PersonNameFormat.GetValueOrDefault(),
                    matchTimeRange,
                    request.Team1PlayerIds,
                    request.Team2PlayerIds,
                    request.Show2Pointers, request.Show3Pointers, request.ShowMade, request.ShowMissed
                );
            });
        }

        /// <summary>
        /// Any time selection in the request is ignored. This report always covers the whole match
        /// up to the last period that has started.
        /// </summary>
        public async Task CreatePlayerEvaluationReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
        {
            await GenerateReport(() =>
            {
                var gameRules = reportsManager.GetGameRules(request.FixtureId);
                var lastStartedPeriod = reportsManager.GetLastStartedPeriod(request.FixtureId);
                // The range is built from the rules' period length and the last started period
                // rather than from request.GetMatchTimeRange.
                var matchTimeRange = MatchTimeRange.GetFullMatchTimeRange(gameRules.PeriodLength, lastStartedPeriod);

                reportsManager.CreatePlayerEvaluationPdf(
                    fixtureId: request.FixtureId,
                    language: request.Language,
                    nameFormat: request.PersonNameFormat.GetValueOrDefault(),
                    matchTimeRange);
            });
        }

        /// <summary>
        /// Takes no time range; only the fixture, language and names format reach the manager. The
        /// line-up, rotations and plus-minus reports below follow the same pattern.
        /// </summary>
        public async Task CreateStartListReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
        {
            await GenerateReport(() =>
            {
                reportsManager.CreateStartListPdf(
                    fixtureId: request.FixtureId,
                    language: request.Language,
                    nameFormat: request.PersonNameFormat.GetValueOrDefault());
            });
        }

        /// <summary>
        /// No game rules are loaded because no match time range is needed.
        /// </summary>
        public async Task CreateLineUpAnalysisReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
        {
            await GenerateReport(() =>
            {
                reportsManager.CreateLineUpAnalysisPdf(
                    fixtureId: request.FixtureId,
                    language: request.Language,
                    nameFormat: request.PersonNameFormat.GetValueOrDefault());
            });
        }

        /// <summary>
        /// Same shape as CreateLineUpAnalysisReport, calling CreateRotationsSummaryPdf.
        /// </summary>
        public async Task CreateRotationsSummaryReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
        {
            await GenerateReport(() =>
            {
                reportsManager.CreateRotationsSummaryPdf(
                    fixtureId: request.FixtureId,
                    language: request.Language,
                    nameFormat: request.PersonNameFormat.GetValueOrDefault());
            });
        }

        /// <summary>
        /// Same shape as CreateLineUpAnalysisReport, calling CreatePlayerPlusMinusPdf.
        /// </summary>
        public async Task CreatePlayerPlusMinusReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
        {
            await GenerateReport(() =>
            {
                reportsManager.CreatePlayerPlusMinusPdf(
                    fixtureId: request.FixtureId,
                    language: request.Language,
                    nameFormat: request.PersonNameFormat.GetValueOrDefault());
            });
        }

        /// <summary>
        /// Runs synchronously on the invoking thread and is not wrapped in GenerateReport, so any
        /// exception reaches the client untranslated and is not logged here.
        /// </summary>
        public void DoQuickPrint(RequestMetadata requestMetadata, string fixtureId)
        {
            reportsManager.DoQuickPrint(fixtureId);
        }

        /// <summary>
        /// Forwards the report bytes with the printer name, copy count and two-sided flag; like
        /// DoQuickPrint it has no local error handling.
        /// </summary>
        public void PrintReport(RequestMetadata requestMetadata, ReportViewModel reportViewModel)
        {
            reportsManager.PrintReport(reportViewModel.Data, reportViewModel.PrinterName, reportViewModel.NumberOfCopies, reportViewModel.TwoSided);
        }

        /// <summary>
        /// Returns the path the writer reports it used. Any failure is logged in full and rethrown
        /// as a hub failure whose localized message includes the original exception message.
        /// </summary>
        public SaveReportResultViewModel SaveReport(RequestMetadata requestMetadata, ReportViewModel reportViewModel)
        {
            try
            {
                // Only the final file-name part of the client-supplied name is kept, so a name
                // such as "a/b/report.pdf" reaches the writer as "report.pdf".
                var reportName = Path.GetFileName(reportViewModel.Name);
                var reportPath = reportFileWriter.WriteToFile(reportViewModel.Data, reportName);

                return new SaveReportResultViewModel
                {
                    ReportFilePath = reportPath
                };
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Error storing report to file.");
                // HubHelper.Failure builds the exception that is thrown. The resource format
                // string receives the original message as its single argument.
                throw HubHelper.Failure(string.Format(Resources.Couldn_t_save_report, exception.Message));
            }
        }

        /// <summary>
        /// Central wrapper for every Create method. The work runs on the thread pool, and the
        /// returned task completes or faults when the generation finishes.
        /// </summary>
        private async Task GenerateReport(Action generate)
        {
            await Task.Run(() =>
            {
                try
                {
                    // Any exception from the lambda is caught here, whether it comes from loading
                    // rules, building the range or rendering the PDF.
                    generate();
                }
                catch (Exception exception)
                {
                    // The full exception goes only to the log. The client sees just the generic
                    // ErrorGeneratingReport message, thrown from the Task.Run lambda, so the
                    // awaiting hub method faults with it.
                    Logger.Error(exception, "Failed to generate report.");
                    throw HubHelper.Failure(Resources.ErrorGeneratingReport);
                }
            });
        }
    }
}
