/*
 * Exposes report operations for a fixture as SignalR hub methods: reading report settings and
 * stored report configurations, generating PDF reports, printing and saving them to a file. Each
 * Create method hands GenerateReport a lambda that calls one ReportsManager PDF method, plus the
 * configuration to remember for that report type. GenerateReport runs the lambda on a pool task
 * and, only if it succeeds, stores the configuration through ReportConfigurationService.
 * GetReportConfiguration later reads that stored configuration back. Names format comes from the
 * request when given and otherwise from the fixture's default, through GetNamesFormat.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations.FibaReports;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Reporting;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting;

/// <summary>
/// The hub keeps no per-call state of its own. Fixture data, report settings and stored
/// configurations all sit behind the three injected services, so any hub instance can serve any
/// call for any fixture.
/// </summary>
public class ReportingHub : Hub<IReportingHubClient>
{
    private readonly ReportsManager _reportsManager;
    private readonly IReportFileWriter _reportFileWriter;
    private readonly ReportConfigurationService _reportConfigurationService;
    /// <summary>
    /// Static, so one logger is shared by every hub instance rather than created on each hub
    /// construction.
    /// </summary>
    private static readonly Logging.ILogger _logger = Logging.LoggerManager.GetLogger<ReportingHub>();

    public ReportingHub(ReportsManager reportsManager, IReportFileWriter reportFileWriter, ReportConfigurationService reportConfigurationService)
    {
        _reportsManager = reportsManager;
        _reportFileWriter = reportFileWriter;
        _reportConfigurationService = reportConfigurationService;
    }

    /// <summary>
    /// Copies five fields of the fixture's report settings into a view model for the client. The
    /// returned settings object is dereferenced without a check, so it must not be null.
    /// </summary>
    public ReportsSettingsViewModel GetReportsSettings(RequestMetadata requestMetadata, string fixtureId)
    {
        var reportSettings = _reportsManager.GetReportSettings(fixtureId);
        return new ReportsSettingsViewModel
        {
            Language = reportSettings.Language,
            BoxScoreType = reportSettings.BoxScoreType,
            NamesFormat = reportSettings.NamesFormat,
            IsAllowedToChangeNamesFormat = reportSettings.IsAllowedToChangeNamesFormat,
            IncludeConferenceRecord = reportSettings.IncludeConferenceRecord,
        };
    }

    /// <summary>
    /// Passes the manager's list through unchanged; the fixture plays no part here.
    /// </summary>
    public ReportType[] GetAvailableReportTypes(RequestMetadata requestMetadata)
    {
        return _reportsManager.GetAvailableReportTypes();
    }

    /// <summary>
    /// Delegates to the private overload, which holds the type-to-configuration mapping and takes
    /// no request metadata.
    /// </summary>
    public ReportConfigurationViewModelBase GetReportConfiguration(RequestMetadata requestMetadata, string fixtureId, ReportType reportType)
    {
        return GetReportConfiguration(fixtureId, reportType);
    }

    /// <summary>
    /// Only the types listed here have a stored configuration. Every other type, including the
    /// advanced and ALTAVAN box scores, gets an empty default view model. A new configurable report
    /// needs a case here, and the configuration type must match the one passed to GenerateReport
    /// for that report, or the stored settings will not be found again.
    /// </summary>
    private ReportConfigurationViewModelBase GetReportConfiguration(string fixtureId, ReportType reportType)
    {
        // GetSettings is passed the report type as well as the fixture. ShotChart and
        // AltavanShotChart therefore ask for settings under different report types, even though
        // both read a ShotReportConfiguration.
        switch (reportType)
        {
            case ReportType.StandardBoxScore:
                return _reportConfigurationService.GetSettings<StandardBoxScoreConfiguration>(fixtureId, reportType).Translate();

            case ReportType.FibaBoxScore:
                return _reportConfigurationService.GetSettings<FibaBoxScoreConfiguration>(fixtureId, reportType).Translate();

            case ReportType.PlayByPlay:
            case ReportType.AltavanPlayByPlay:
                return _reportConfigurationService.GetSettings<PlayByPlayConfiguration>(fixtureId, reportType).Translate();

            case ReportType.ShotChart:
            case ReportType.ShotAreas:
            case ReportType.AltavanShotChart:
            case ReportType.AltavanShotAreas:
                return _reportConfigurationService.GetSettings<ShotReportConfiguration>(fixtureId, reportType).Translate();

            // Built fresh, with nothing read from the service. The DefaultReportConfiguration that
            // GenerateReport stores for these types is therefore never read back through this
            // method.
            default:
                return new DefaultReportConfigurationViewModel();
        }
    }

    /// <summary>
    /// Generates the standard box score. Efficiency is always included, and two-point percentage
    /// follows the client's configuration.
    /// </summary>
    public async Task CreateBoxScoreReport(RequestMetadata requestMetadata, StandardBoxScoreReportRequestViewModel request)
    {
        // The arguments to GenerateReport, including the translated configuration, are evaluated
        // on the calling thread before any work moves to the pool. Only the lambda runs later,
        // inside the task.
        await GenerateReport(request.FixtureId, ReportType.StandardBoxScore, request.Configuration.Translate(), () =>
        {
            // The request turns its own range fields into a MatchTimeRange using the fixture's
            // game rules, which is why the rules are fetched first.
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateBoxScorePdf(
                request.FixtureId,
                request.Language, 
                GetNamesFormat(request.FixtureId, request.PersonNameFormat),
                matchTimeRange,
                BoxScoreType.Standard,
                includeEfficiency: true,
                includeTwoPointers: request.Configuration?.Show2PointPercentage ?? false);
        });
    }

    /// <summary>
    /// FIBA box score. Language is nullable on this request, so GetValueOrDefault supplies the
    /// enum's default value when the client sends none.
    /// </summary>
    public async Task CreateFibaBoxScoreReport(RequestMetadata requestMetadata, FibaBoxScoreReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.FibaBoxScore, request.Configuration.Translate(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateBoxScorePdf(
                request.FixtureId, 
                request.Language.GetValueOrDefault(), 
                GetNamesFormat(request.FixtureId, request.PersonNameFormat),
                matchTimeRange, 
                BoxScoreType.Fiba, 
                request.Configuration?.ShowEfficiency ?? false,
                includeTwoPointers: false);
        });
    }

    /// <summary>
    /// No client configuration exists for the advanced box score, so a new
    /// DefaultReportConfiguration is what gets stored under AdvancedBoxScore.
    /// </summary>
    public async Task CreateAdvancedBoxScoreReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AdvancedBoxScore, new DefaultReportConfiguration(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateBoxScorePdf(
                request.FixtureId, 
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat),
                matchTimeRange, 
                BoxScoreType.Advanced, 
                true, 
                includeTwoPointers: false);
        });
    }

    /// <summary>
    /// Same inputs as the advanced box score. Only the BoxScoreType and the report type used for
    /// stored settings differ.
    /// </summary>
    public async Task CreateAdvancedSinglePageBoxScoreReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AdvancedSinglePageBoxScore, new DefaultReportConfiguration(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateBoxScorePdf(
                request.FixtureId, 
                request.Language, 
                GetNamesFormat(request.FixtureId, request.PersonNameFormat),
                matchTimeRange, 
                BoxScoreType.AdvancedSinglePageBoxScore, 
                true, 
                includeTwoPointers: false);
        });
    }

    /// <summary>
    /// Filtered play-by-play. The request becomes a model using the game rules, then the names
    /// format is overwritten on that model. The value resolved by GetNamesFormat therefore replaces
    /// whatever the conversion set, so the model must exist before the assignment.
    /// </summary>
    public async Task CreatePlayByPlayReport(RequestMetadata requestMetadata, FilteredPlayByPlayRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.PlayByPlay, request.Configuration.Translate(), () =>
        {
            var model = request.ToFilteredPlayByPlayRequestModel(_reportsManager.GetGameRules(request.FixtureId));
            model.PersonNameFormat = GetNamesFormat(request.FixtureId, request.PersonNameFormat);
            _reportsManager.CreatePlayByPlayPdf(model);
        });
    }

    /// <summary>
    /// Shares CreatePlayByPlayPdf with the filtered report. The difference lies only in the model
    /// that ToFilteredPlayByPlayScoringRequestModel builds. Settings are stored under
    /// PlayByPlayScoring with a default configuration.
    /// </summary>
    public async Task CreatePlayByPlayScoringReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.PlayByPlayScoring, new DefaultReportConfiguration(), () =>
        {
            var model = request.ToFilteredPlayByPlayScoringRequestModel(_reportsManager.GetGameRules(request.FixtureId));
            model.PersonNameFormat = GetNamesFormat(request.FixtureId, request.PersonNameFormat);
            _reportsManager.CreatePlayByPlayPdf(model);
        });
    }

    /// <summary>
    /// Takes only a fixture id, so nothing comes from the client.
    /// </summary>
    public async Task CreateScoresheet(RequestMetadata requestMetadata, string fixtureId)
    {
        await GenerateReport(fixtureId, ReportType.ScoreSheet, new DefaultReportConfiguration(), () =>
        {
            // Language and names format are fixed here, so the fixture's default names format is
            // not consulted for the scoresheet.
            _reportsManager.CreateScoresheetPdf(
                fixtureId, 
                LanguageDto.English, 
                NamesFormat.International);
        });
    }

    /// <summary>
    /// Quarter-by-quarter scoring over the range the request selects, with no stored configuration
    /// beyond the default.
    /// </summary>
    public async Task CreateQuarterByQuarterScoringReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.QuarterByQuarter, new DefaultReportConfiguration(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateQuarterByQuarterPdf(
                request.FixtureId, 
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat),
                matchTimeRange);
        });
    }

    /// <summary>
    /// Shot chart. The configuration supplies one player id list per team, plus four flags that
    /// select two-pointers, three-pointers, made shots and missed shots for the PDF.
    /// </summary>
    public async Task CreateShotChartReport(RequestMetadata requestMetadata, ShotChartReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.ShotChart, request.Configuration.Translate(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateShotChartPdf(
                request.FixtureId, 
                request.Language, 
                GetNamesFormat(request.FixtureId, request.PersonNameFormat),
                matchTimeRange,
                request.Configuration.Team1PlayerIds, 
                request.Configuration.Team2PlayerIds, 
                request.Configuration.Show2Pointers,
                request.Configuration.Show3Pointers, 
                request.Configuration.ShowMade, 
                request.Configuration.ShowMissed);
        });
    }

    /// <summary>
    /// Takes the same request and arguments as the shot chart but builds a different PDF. It is
    /// stored under ShotAreas, so its settings are kept apart from the chart's.
    /// </summary>
    public async Task CreateShotAreasReport(RequestMetadata requestMetadata, ShotChartReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.ShotAreas, request.Configuration.Translate(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateShotAreasPdf(
                request.FixtureId,
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat),
                matchTimeRange,
                request.Configuration.Team1PlayerIds,
                request.Configuration.Team2PlayerIds,
                request.Configuration.Show2Pointers,
                request.Configuration.Show3Pointers,
                request.Configuration.ShowMade,
                request.Configuration.ShowMissed);
        });
    }

    /// <summary>
    /// Ignores any range fields on the request and always covers the match from the start up to the
    /// last started period.
    /// </summary>
    public async Task CreatePlayerEvaluationReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.PlayerEvaluation, new DefaultReportConfiguration(), () =>
        {
            var gameRules = _reportsManager.GetGameRules(request.FixtureId);
            var lastPeriod = _reportsManager.GetLastStartedPeriod(request.FixtureId);
            // Built from the period length, the number of the last started period and that
            // period's finish time.
            var matchTimeRange = MatchTimeRange.GetFullMatchTimeRange(gameRules.PeriodLength, lastPeriod.Period, lastPeriod.FinishTime);
            _reportsManager.CreatePlayerEvaluationPdf(
                request.FixtureId, 
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat),
                matchTimeRange);
        });
    }

    /// <summary>
    /// Start list, line-up analysis, rotations summary and plus-minus reports take no time range.
    /// Each covers the fixture as the manager holds it.
    /// </summary>
    public async Task CreateStartListReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.StartList, new DefaultReportConfiguration(), () =>
        {
            _reportsManager.CreateStartListPdf(
                request.FixtureId, 
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat));
        });
    }

    public async Task CreateLineUpAnalysisReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.LineUpAnalysis, new DefaultReportConfiguration(), () =>
        {
            _reportsManager.CreateLineUpAnalysisPdf(
                request.FixtureId, 
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat));
        });
    }

    public async Task CreateRotationsSummaryReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.RotationsSummary, new DefaultReportConfiguration(), () =>
        {
            _reportsManager.CreateRotationsSummaryPdf(
                request.FixtureId, 
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat));
        });
    }

    public async Task CreatePlayerPlusMinusReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.PlayerPlusMinus, new DefaultReportConfiguration(), () =>
        {
            _reportsManager.CreatePlayerPlusMinusPdf(
                request.FixtureId,
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat));
        });
    }

    /// <summary>
    /// Bypasses GenerateReport. There is no logging, no pool task and no settings stored.
    /// Exceptions from the manager are not mapped to a hub failure here.
    /// </summary>
    public void DoQuickPrint(RequestMetadata requestMetadata, string fixtureId)
    {
        _reportsManager.DoQuickPrint(fixtureId);
    }

    /// <summary>
    /// Sends report bytes the client already holds to the named printer, with copy count and duplex
    /// flag, and runs synchronously on the hub call.
    /// </summary>
    public void PrintReport(RequestMetadata requestMetadata, ReportViewModel reportViewModel)
    {
        _reportsManager.PrintReport(reportViewModel.Data, reportViewModel.PrinterName, reportViewModel.NumberOfCopies, reportViewModel.TwoSided);
    }

    /// <summary>
    /// Writes the report data under the given name and returns the path the writer chose.
    /// </summary>
    public SaveReportResultViewModel SaveReport(RequestMetadata requestMetadata, ReportViewModel reportViewModel)
    {
        try
        {
            string filePath = _reportFileWriter.WriteToFile(reportViewModel.Data, reportViewModel.Name);
            return new SaveReportResultViewModel { ReportFilePath = filePath };
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error storing report to file.");
            // Failures are logged and rethrown as a hub failure carrying the resource message,
            // with the original exception attached.
            throw HubHelper.Failure(Resources.Couldn_t_save_report, ex);
        }
    }

    /// <summary>
    /// Altavan box score and simple box score both store a default configuration, so nothing the
    /// client chose is remembered for them.
    /// </summary>
    public async Task CreateAltavanBoxScoreReport(RequestMetadata requestMetadata, AltavanReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AltavanBoxScore, new DefaultReportConfiguration(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateAltavanBoxScorePdf(request.FixtureId, request.Language, GetNamesFormat(request.FixtureId, request.PersonNameFormat), matchTimeRange);
        });
    }

    public async Task CreateAltavanSimpleBoxScoreReport(RequestMetadata requestMetadata, AltavanReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AltavanSimpleBoxScore, new DefaultReportConfiguration(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateAltavanSimpleBoxScorePdf(request.FixtureId, request.Language, GetNamesFormat(request.FixtureId, request.PersonNameFormat), matchTimeRange);
        });
    }

    /// <summary>
    /// The game book combines the client's chosen additional report types with a play-by-play
    /// filter built from its configuration. Only a default configuration is stored, so these
    /// choices are not returned by GetReportConfiguration.
    /// </summary>
    public async Task CreateAltavanGameBook(RequestMetadata requestMetadata, GameBookReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AltavanGameBook, new DefaultReportConfiguration(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateAltavanGameBookPdf(request.FixtureId, request.Language, GetNamesFormat(request.FixtureId, request.PersonNameFormat), matchTimeRange,
                request.AdditionalReportTypes, request.Configuration.ToPlayByPlayFilterModel());
        });
    }

    /// <summary>
    /// Builds the same model as CreatePlayByPlayReport but stores it under AltavanPlayByPlay.
    /// GetReportConfiguration reads a PlayByPlayConfiguration for that type, so the two types'
    /// settings stay separate.
    /// </summary>
    public async Task CreateAltavanFilteredPlayByPlayReport(RequestMetadata requestMetadata, FilteredPlayByPlayRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AltavanPlayByPlay, request.Configuration.Translate(), () =>
        {
            var model = request.ToFilteredPlayByPlayRequestModel(_reportsManager.GetGameRules(request.FixtureId));
            model.PersonNameFormat = GetNamesFormat(request.FixtureId, request.PersonNameFormat);
            _reportsManager.CreateAltavanPlayByPlayPdf(model);
        });
    }

    /// <summary>
    /// Altavan shot chart, with the same filters as the plain shot chart, stored under
    /// AltavanShotChart.
    /// </summary>
    public async Task CreateAltavanShotChartReport(RequestMetadata requestMetadata, ShotChartReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AltavanShotChart, request.Configuration.Translate(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateAltavanShotChartPdf(
                request.FixtureId, 
                request.Language, 
                GetNamesFormat(request.FixtureId, request.PersonNameFormat),
                matchTimeRange,
                request.Configuration.Team1PlayerIds, 
                request.Configuration.Team2PlayerIds, 
                request.Configuration.Show2Pointers,
                request.Configuration.Show3Pointers, 
                request.Configuration.ShowMade, 
                request.Configuration.ShowMissed);
        });
    }

    /// <summary>
    /// Altavan shot areas, with the same filters as the plain shot areas, stored under
    /// AltavanShotAreas.
    /// </summary>
    public async Task CreateAltavanShotAreasReport(RequestMetadata requestMetadata, ShotChartReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AltavanShotAreas, request.Configuration.Translate(), () =>
        {
            var matchTimeRange = request.GetMatchTimeRange(_reportsManager.GetGameRules(request.FixtureId));
            _reportsManager.CreateAltavanShotAreasPdf(
                request.FixtureId,
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat),
                matchTimeRange,
                request.Configuration.Team1PlayerIds,
                request.Configuration.Team2PlayerIds,
                request.Configuration.Show2Pointers,
                request.Configuration.Show3Pointers,
                request.Configuration.ShowMade,
                request.Configuration.ShowMissed);
        });
    }

    /// <summary>
    /// The Altavan line-up, rotations and plus-minus reports mirror their plain counterparts
    /// without a time range, each stored under its own Altavan type.
    /// </summary>
    public async Task CreateAltavanLineUpAnalysisReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AltavanLineUpAnalysis, new DefaultReportConfiguration(), () =>
        {
            _reportsManager.CreateAltavanLineUpAnalysisPdf(
                request.FixtureId, 
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat));
        });
    }

    public async Task CreateAltavanRotationsSummaryReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AltavanRotationsSummary, new DefaultReportConfiguration(), () =>
        {
            _reportsManager.CreateAltavanRotationsSummaryPdf(
                request.FixtureId, 
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat));
        });
    }

    public async Task CreateAltavanPlayerPlusMinusReport(RequestMetadata requestMetadata, ReportRequestViewModel request)
    {
        await GenerateReport(request.FixtureId, ReportType.AltavanPlayerPlusMinus, new DefaultReportConfiguration(), () =>
        {
            _reportsManager.CreateAltavanPlayerPlusMinusPdf(
                request.FixtureId,
                request.Language,
                GetNamesFormat(request.FixtureId, request.PersonNameFormat));
        });
    }

    /// <summary>
    /// Returns two lists from the manager so the client can show which game book parts are included
    /// by default and which can be added.
    /// </summary>
    public GameBookReportTypesModel GetGameBookReportTypes(RequestMetadata requestMetadata)
    {
        return new GameBookReportTypesModel
        {
            AdditionalReportTypes = _reportsManager.GetAdditionalGameBookReportTypes(),
            DefaultReportTypes = _reportsManager.GetDefaultGameBookReportTypes()
        };
    }

    /// <summary>
    /// A non-null request value always wins. For example, a request with International yields
    /// International, while a request with null yields the fixture's default from the manager.
    /// </summary>
    private NamesFormat GetNamesFormat(string fixtureId, NamesFormat? namesFormat)
    {
        return namesFormat ?? _reportsManager.GetDefaultNamesFormat(fixtureId);
    }

    /// <summary>
    /// Runs the report work and then remembers its configuration. The constraints let StoreSettings
    /// receive any configuration type that can be created and compared.
    /// </summary>
    private async Task GenerateReport<T>(
        string fixtureId, ReportType reportType, T reportConfiguration, Action generate)
        where T : ConfigurationBase, IEquatable<T>, new()
    {
        _logger.Info($"[{fixtureId}] Calling {reportType} report generation.");
        // The synchronous PDF work runs on a pool thread. The await means the hub call completes
        // only after both generation and storing have finished.
        await Task.Run(() =>
        {
            try
            {
                generate();
            }
            catch (Exception ex)
            {
                // Generation failures are logged, then rethrown as a hub failure with the resource
                // message so the client sees an error. The settings step below is then skipped.
                _logger.Error(ex, "Failed to generate report.");
                throw HubHelper.Failure(Resources.ErrorGeneratingReport, ex);
            }
            // Reached only when generate returned normally. A failed report therefore never
            // replaces the configuration stored by the last successful one.
            try
            {
                _reportConfigurationService.StoreSettings(fixtureId, reportType, reportConfiguration);
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so a report that generated still counts as success for the
                // client even when its settings were not stored.
                _logger.Error(ex, "Failed to store report settings.");
            }
        });
    }
}
