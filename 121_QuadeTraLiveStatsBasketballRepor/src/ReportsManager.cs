/*
 * Turns report requests for a fixture into rendered PDF reports and hands them either to the
 * printer or to subscribers of ReportGenerated. Each Create method resolves a language and builds
 * a report context stamped with the configured reports time zone. It then calls the matching
 * IReportsCreator generator, overwrites the print manager's shared Landscape flag and raises
 * ReportGenerated with the fixture id, report name and bytes. DoQuickPrint builds reports the same
 * way but picks the generator from stored quick-print settings and prints the bytes directly,
 * without raising the event. The offered report types come from the default game ruleset.
 * Per-fixture names format and print language come from the print manager, and licence and game
 * state come from the game aggregator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.ReportingService.Exceptions;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Scoresheet;
using QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.GameBook;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations.FibaReports;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayByPlay;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using RazorLight;
using BoxScoreReportContext = QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.BoxScore.BoxScoreReportContext;
using AltavanBoxScoreReportContext = QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.BoxScore.BoxScoreReportContext;
using GameRulesInfoDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.GameRulesInfoDto;
using PeriodInfoModel = QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models.PeriodInfoModel;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    /// <summary>
    /// Holds no per-report state of its own; the only mutable state it writes is
    /// _printManager.Landscape, which is set from each generated report just before that report is
    /// printed or handed to the event.
    /// </summary>
    public sealed class ReportsManager
    {
        private readonly ILogger<ReportsManager> _logger;
        /// <summary>
        /// Source of the aggregated state of each fixture, read for the last started period, the
        /// game rules and the licence options that gate names-format changes.
        /// </summary>
        private readonly IGameAggregator _gameStateAggregator;
        private readonly IGlobalConfigurationManager _configManager;
        private readonly IPrintManager _printManager;
        private readonly ReportConfigurationService _reportConfigurationService;
        private readonly IRazorLightEngine _razorLightEngine;
        private readonly IGameRulesetProvider _gameRulesetProvider;
        private readonly IReportsGeneratorFactory _reportsGeneratorFactory;
        private readonly IReportsCreator _reportsCreator;
        /// <summary>
        /// Supplies the signed game signatures that are copied into score sheet reports, both from
        /// quick print and from CreateScoresheetPdf.
        /// </summary>
        private readonly IGameSignatureService _gameSignatureService;
        /// <summary>
        /// Placed into every report context built in this class, so all reports from one instance
        /// share a single time zone.
        /// </summary>
        private readonly TimeZoneInfo _timeZone;

        /// <summary>
        /// Raised by every Create...Pdf method once its report is generated; if nothing is
        /// subscribed, the report is built and then dropped. DoQuickPrint and PrintReport never
        /// raise it.
        /// </summary>
        public event EventHandler<ReportGeneratedEventArgs> ReportGenerated;

        public ReportsManager(
            ILogger<ReportsManager> logger,
            IOptions<ReportsManagerSettings> options,
            IGlobalConfigurationManager configManager,
            IPrintManager printManager,
            ReportConfigurationService reportConfigurationService,
            IRazorLightEngine razorLightEngine,
            IGameRulesetProvider gameRulesetProvider,
            IReportsGeneratorFactory reportsGeneratorFactory,
            IReportsCreator reportsCreator,
            IGameSignatureService gameSignatureService,
            IGameAggregator gameStateAggregator)
        {
            _logger = logger;
            _configManager = configManager;
            _printManager = printManager;
            _reportConfigurationService = reportConfigurationService;
            _razorLightEngine = razorLightEngine;
            _gameRulesetProvider = gameRulesetProvider;
            _reportsGeneratorFactory = reportsGeneratorFactory;
            _reportsCreator = reportsCreator;
            _gameSignatureService = gameSignatureService;
            _gameStateAggregator = gameStateAggregator;
            // Only ReportsTimeZone is taken from the settings, and it is captured once here rather
            // than read again for each report.
            _timeZone = options.Value.ReportsTimeZone;
        }

        /// <summary>
        /// Gets the report types based on the current ruleset. 
        /// If this returns incorrect values, the ruleset configuration should be checked.
        /// </summary>
        public ReportType[] GetAvailableReportTypes()
        {
            // Reads the default ruleset on every call rather than a fixture-specific one, so the
            // list is the same whichever fixture is involved. DoQuickPrint uses it as its
            // allow-list before choosing a generator.
            return _gameRulesetProvider
                .GetDefaultGameRuleset()
                .Report
                .Configuration
                .AvailableReports
                .ToEventReportTypes();
        }

        public ReportType[] GetDefaultGameBookReportTypes()
        {
            // Same default-ruleset lookup as GetAvailableReportTypes, but it reads the game book's
            // list of default sections instead of the available reports.
            return _gameRulesetProvider
                .GetDefaultGameRuleset()
                .Report
                .Configuration
                .GameBook
                .DefaultReports
                .ToEventReportTypes();
        }

        public ReportType[] GetAdditionalGameBookReportTypes()
        {
            // The allow-list that ValidateGameBookAdditionalReports checks each requested extra
            // game book section against.
            return _gameRulesetProvider
                .GetDefaultGameRuleset()
                .Report
                .Configuration
                .GameBook
                .AdditionalReports
                .ToEventReportTypes();
        }

        /// <summary>
        /// Asks the RazorLight engine to compile the template paths of every registered generator,
        /// plus the shared default templates once, ahead of their use in rendering.
        /// </summary>
        public void PreloadTemplates()
        {
            // Set after the first generator is visited, so the default paths are added to that
            // generator's list only; the dictionary's enumeration order decides which generator
            // that is.
            var templatesPreloaded = false;
            foreach (var generator in _reportsGeneratorFactory.GetGenerators().Values)
            {
                // Default templates are loaded only once.
                IEnumerable<string> templatesToPrecompile = generator.TemplatePaths;
                if (!templatesPreloaded)
                {
                    // ToArray materialises the combined list. For example, with 2 own template
                    // paths and 3 default paths, the first generator compiles 5 templates and each
                    // later one compiles only its own 2.
                    templatesToPrecompile = templatesToPrecompile.Concat(generator.DefaultTemplatePaths).ToArray();
                    templatesPreloaded = true;
                }

                foreach (var templatePath in templatesToPrecompile)
                {
                    CompileTemplate(templatePath);
                }
            }
        }

        /// <summary>
        /// Compile failures are logged with the template name and not rethrown, so one broken
        /// template does not stop the remaining templates from being compiled.
        /// </summary>
        private async void CompileTemplate(string templateName)
        {
            try
            {
                await _razorLightEngine.CompileTemplateAsync(templateName);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to precompile report template: {0}", templateName);
            }
        }

        /// <summary>
        /// Generates the report type chosen in the fixture's quick-print settings and sends its
        /// bytes straight to the print manager; the result is neither returned nor passed to
        /// ReportGenerated.
        /// </summary>
        public void DoQuickPrint(string fixtureId)
        {
            var printSettings = _printManager.GetPrintSettings(fixtureId);

            var quickPrintSettings = printSettings?.QuickPrintSettings;
            // Missing print settings or a missing quick-print section both mean quick print is not
            // set up for the fixture, so the method returns silently instead of throwing.
            if (quickPrintSettings is null)
            {
                return;
            }

            // Checked before the switch, so a type that the default ruleset does not list fails
            // here with UnsupportedReportTypeException, even if a case below could build it.
            var allowedReportTypes = GetAvailableReportTypes();

            if (!allowedReportTypes.Contains(quickPrintSettings.ReportType))
            {
                throw new UnsupportedReportTypeException(
                    $"Report type {quickPrintSettings.ReportType} is not supported");
            }

            // The default print language may be null; DetermineReportsLanguage then falls back to
            // the fixture print language and after that to the global reports language.
            var reportLang = printSettings.DefaultPrintSettings?.Language;
            var namesFormat = printSettings.NamesFormat;
            var reportsLanguage = DetermineReportsLanguage(reportLang, fixtureId);

            // Every case below either assigns report or throws, which is what allows the print
            // step after the switch to read it.
            Report report;
            switch (quickPrintSettings.ReportType)
            {
                case ReportType.FibaBoxScore:
                    // The per-fixture FIBA configuration supplies only the efficiency flag. No
                    // quick-print context sets TimeRange, so each report gets the context's
                    // default range.
                    var fibaConfiguration = _reportConfigurationService.GetSettings<FibaBoxScoreConfiguration>(
                        fixtureId, ReportType.FibaBoxScore);
                    report = _reportsCreator.GenerateBoxScoreReport(new BoxScoreReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Type = BoxScoreType.Fiba,
                        IncludeEfficiency = fibaConfiguration.ShowEfficiency,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.StandardBoxScore:
                    // Only Show2PointPercentage is carried over from the standard configuration,
                    // into IncludeTwoPointers; efficiency is left at the context default.
                    var standardConfiguration = _reportConfigurationService.GetSettings<StandardBoxScoreConfiguration>(
                        fixtureId, ReportType.StandardBoxScore);
                    report = _reportsCreator.GenerateBoxScoreReport(new BoxScoreReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Type = BoxScoreType.Standard,
                        IncludeTwoPointers = standardConfiguration.Show2PointPercentage,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.AdvancedBoxScore:
                case ReportType.AdvancedSinglePageBoxScore:
                    // The cast reuses the numeric value of the ReportType as a BoxScoreType, so
                    // both enums must keep matching values for AdvancedBoxScore and
                    // AdvancedSinglePageBoxScore.
                    report = _reportsCreator.GenerateBoxScoreReport(new BoxScoreReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Type = (BoxScoreType)quickPrintSettings.ReportType,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.PlayByPlay:
                case ReportType.PlayByPlayScoring:
                    // One generator serves both play-by-play types, and only the filter differs:
                    // PlayByPlayScoring gets scoring actions only, while PlayByPlay gets the full
                    // filter.
                    report = _reportsCreator.GeneratePlayByPlayReport(new PlayByPlayReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Filter = quickPrintSettings.ReportType == ReportType.PlayByPlayScoring
                            ? PlayByPlayFilterModel.ScoringActions()
                            : PlayByPlayFilterModel.Full(),
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.QuarterByQuarter:
                    report = _reportsCreator.GenerateQuarterByQuarterReport(new ReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.ScoreSheet:
                    // Fetches only the signed signatures and reduces each one to its type and
                    // data, the same mapping that CreateScoresheetPdf applies.
                    var signatures = _gameSignatureService.GetAllSignedGameSignatures(fixtureId)
                        .Select(x => new Signature { Type = x.Type, Data = x.Signature.Data })
                        .ToArray();
                    report = _reportsCreator.GenerateScoresheetReport(new ScoresheetReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Signatures = signatures,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.ShotAreas:
                    // Quick print has no player selection, so both team id arrays are passed empty
                    // rather than null.
                    report = _reportsCreator.GenerateFullShotReport(new ShotReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Type = ShotReportType.ShotAreas,
                        TeamOnePlayerIds = Array.Empty<long>(),
                        TeamTwoPlayerIds = Array.Empty<long>(),
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.ShotChart:
                    // Same full-shot generator as ShotAreas; only Type changes, to ShotChart.
                    report = _reportsCreator.GenerateFullShotReport(new ShotReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Type = ShotReportType.ShotChart,
                        TeamOnePlayerIds = Array.Empty<long>(),
                        TeamTwoPlayerIds = Array.Empty<long>(),
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.StartList:
                    report = _reportsCreator.GenerateStartListReport(new ReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.PlayerPlusMinus:
                    report = _reportsCreator.GeneratePlayerPlusMinusReport(new ReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.AltavanBoxScore:
                    // Shares its generator with AltavanSimpleBoxScore below; here IsSimpleStyle is
                    // left at its default, which selects the regular style.
                    report = _reportsCreator.GenerateAltavanBoxScoreReport(new AltavanBoxScoreReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.AltavanPlayByPlay:
                    report = _reportsCreator.GenerateAltavanPlayByPlayReport(new PlayByPlayReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Filter = PlayByPlayFilterModel.Full(),
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.AltavanShotAreas:
                    // Quick print routes both Altavan shot types through the full-shot Altavan
                    // generator, while CreateAltavanShotAreasPdf and CreateAltavanShotChartPdf use
                    // the Altavan shot chart generator.
                    report = _reportsCreator.GenerateAltavanFullShotReport(new ShotReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Type = ShotReportType.ShotAreas,
                        TeamOnePlayerIds = Array.Empty<long>(),
                        TeamTwoPlayerIds = Array.Empty<long>(),
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.AltavanShotChart:
                    report = _reportsCreator.GenerateAltavanFullShotReport(new ShotReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Type = ShotReportType.ShotChart,
                        TeamOnePlayerIds = Array.Empty<long>(),
                        TeamTwoPlayerIds = Array.Empty<long>(),
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.AltavanPlayerPlusMinus:
                    report = _reportsCreator.GenerateAltavanPlayerPlusMinusReport(new ReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.AltavanRotationsSummary:
                    // Rotations summary and line-up analysis share one Altavan generator and are
                    // told apart only by the RotationsReportType.
                    report = _reportsCreator.GenerateAltavanRotationsReport(new RotationsReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Type = RotationsReportType.Rotations,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.AltavanLineUpAnalysis:
                    report = _reportsCreator.GenerateAltavanRotationsReport(new RotationsReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        Type = RotationsReportType.LineUp,
                        TimeZone = _timeZone
                    });
                    break;
                case ReportType.AltavanSimpleBoxScore:
                    report = _reportsCreator.GenerateAltavanBoxScoreReport(new AltavanBoxScoreReportContext
                    {
                        FixtureId = fixtureId,
                        Language = reportsLanguage,
                        NamesFormat = namesFormat,
                        IsSimpleStyle = true,
                        TimeZone = _timeZone
                    });
                    break;
                // These four types have no quick-print path; a ruleset that lists them passes the
                // allow-list check above and then fails here with NotSupportedException.
                case ReportType.PlayerEvaluation:
                case ReportType.LineUpAnalysis:
                case ReportType.RotationsSummary:
                case ReportType.AltavanGameBook:
                    throw new NotSupportedException($"Report {quickPrintSettings.ReportType} is not supported.");
                // Reached by any ReportType value that has no case in this switch, including a
                // value cast from an integer outside the enum.
                default:
                    throw new InvalidOperationException(
                        $"Unknown report type encountered: {quickPrintSettings.ReportType}.");
            }

            // Landscape is print manager state; it is written with this report's orientation
            // immediately before QuickPrintPdf is called.
            _printManager.Landscape = report.Landscape;
            _printManager.QuickPrintPdf(fixtureId, report.Bytes);
        }

        /// <summary>
        /// Passes already-rendered bytes straight to the print manager without writing Landscape,
        /// so the value left by the last generated report stays in effect.
        /// </summary>
        public void PrintReport(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided)
        {
            _printManager.PrintPdf(pdfBytes, printerName, numberOfCopies, twoSided);
        }

        /// <summary>
        /// Reads the current aggregated state of the fixture on each call; nothing is cached in
        /// this class.
        /// </summary>
        public PeriodInfoModel GetLastStartedPeriod(string fixtureId)
        {
            var model = _gameStateAggregator.GetAggregatedValue(fixtureId);
            return model.GameState.LastStartedPeriod;
        }

        /// <summary>
        /// Same per-call lookup as GetLastStartedPeriod, but it returns the game rules from the
        /// game setup.
        /// </summary>
        public GameRulesInfoDto GetGameRules(string fixtureId)
        {
            var model = _gameStateAggregator.GetAggregatedValue(fixtureId);
            return model.GameSetup.GameRules;
        }
        
        /// <summary>
        /// Returns the reports settings stored for the given fixture. If no reports
        /// settings are found for the given fixture, the default report settings are returned.
        /// </summary>
        public ReportSettings GetReportSettings(string fixtureId)
        {
            // The print settings may be null; in that case the language comes from
            // DetermineReportsLanguage and the box score type and names format fall back to their
            // enum defaults.
            var printSettings = _printManager.GetPrintSettings(fixtureId);

            var reportSettings = new ReportSettings
            {
                Language = DetermineReportsLanguage(proposedLanguage: null, fixtureId),
                BoxScoreType = printSettings?.DefaultBoxScoreType ?? default,
                NamesFormat = printSettings?.NamesFormat ?? default,
                IsAllowedToChangeNamesFormat = IsChangingOfNamesFormatAllowed(fixtureId)
            };

            return reportSettings;
        }

        /// <summary>
        /// Resolves the language in priority order: the caller's value, then the fixture print
        /// language, then the global reports language. For example, a null proposal and no fixture
        /// language give _configManager.Configuration.ReportsLanguage.
        /// </summary>
        private LanguageDto DetermineReportsLanguage(
            LanguageDto? proposedLanguage,
            string fixtureId)
        {
            if (proposedLanguage.HasValue)
            {
                return proposedLanguage.Value;
            }

            var fixtureReportLanguage = _printManager.GetFixturePrintLanguage(fixtureId);
            // The fixture print language is nullable; null means nothing was stored for the
            // fixture, so the global configuration decides.
            if (fixtureReportLanguage == null)
            {
                return _configManager.Configuration.ReportsLanguage;
            }

            return fixtureReportLanguage.Value;
        }

        /// <summary>
        /// Reads the licence options from the aggregated game setup to decide whether the names
        /// format may be changed.
        /// </summary>
        private bool IsChangingOfNamesFormatAllowed(string fixtureId)
        {
            var licenseOptions = _gameStateAggregator.GetAggregatedValue(fixtureId)
                .GameSetup
                .LicenseOptions;

            // Missing licence options allow the change (true); otherwise the
            // NameDisplayInternationalFormat flag decides.
            return licenseOptions?.NameDisplayInternationalFormat ?? true;
        }
        
        /// <summary>
        /// Returns only the default print section of the stored settings, or null when the fixture
        /// has no print settings at all.
        /// </summary>
        public DataContracts.Printing.PrintSettings GetPrintSettings(string fixtureId) =>
            _printManager.GetPrintSettings(fixtureId)?.DefaultPrintSettings;

        #region Create report

        /// <summary>
        /// The Create methods below share one shape: resolve the language, build a context with the
        /// fixed time zone, generate the report, overwrite Landscape and raise ReportGenerated.
        /// Here efficiency defaults to on and two-point percentages to off.
        /// </summary>
        public void CreateBoxScorePdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat,
            MatchTimeRange timeRange,
            BoxScoreType boxScoreType,
            bool includeEfficiency = true,
            bool includeTwoPointers = false)
        {
            // A null language goes through the caller, fixture, global fallback; a given language
            // is used as is.
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateBoxScoreReport(new BoxScoreReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeRange = timeRange,
                Type = boxScoreType,
                IncludeEfficiency = includeEfficiency,
                IncludeTwoPointers = includeTwoPointers,
                TimeZone = _timeZone
            });

            // Landscape is set before the event is raised, so a handler that reads it sees this
            // report's orientation; the next generated report overwrites it.
            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }
        
        /// <summary>
        /// Language, names format, time range and filter all come from the request object; its
        /// nullable language goes through the usual fallback.
        /// </summary>
        public void CreatePlayByPlayPdf(FilteredPlayByPlayRequestModel request)
        {
            var reportsLanguage = DetermineReportsLanguage(request.Language, request.FixtureId);

            var report = _reportsCreator.GeneratePlayByPlayReport(new PlayByPlayReportContext
            {
                FixtureId = request.FixtureId,
                Language = reportsLanguage,
                NamesFormat = request.PersonNameFormat,
                TimeRange = request.TimeRange,
                Filter = request.Filter,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(request.FixtureId, report.Name, report.Bytes));
        }
        
        public void CreateQuarterByQuarterPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat,
            MatchTimeRange timeRange)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateQuarterByQuarterReport(new ReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeRange = timeRange,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }
        
        /// <summary>
        /// The language parameter is non-nullable and is used directly, with no fixture or global
        /// fallback. Unlike the box score and play-by-play methods, no time range is set.
        /// </summary>
        public void CreateScoresheetPdf(string fixtureId, LanguageDto language, NamesFormat nameFormat)
        {
            var signatures = _gameSignatureService.GetAllSignedGameSignatures(fixtureId)
                .Select(x => new Signature { Type = x.Type, Data = x.Signature.Data })
                .ToArray();

            var report = _reportsCreator.GenerateScoresheetReport(new ScoresheetReportContext
            {
                FixtureId = fixtureId,
                Language = language,
                NamesFormat = nameFormat,
                Signatures = signatures,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// The player id arrays and the four show flags go into the context as given; Type
        /// ShotChart marks the context for the GenerateShotChartReport generator.
        /// </summary>
        public void CreateShotChartPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat,
            MatchTimeRange timeRange,
            long[] team1PlayerIds,
            long[] team2PlayerIds,
            bool show2Pointers,
            bool show3Pointers,
            bool showMade,
            bool showMissed)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateShotChartReport(new ShotReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeRange = timeRange,
                Type = ShotReportType.ShotChart,
                TeamOnePlayerIds = team1PlayerIds,
                TeamTwoPlayerIds = team2PlayerIds,
                Show2Pointers = show2Pointers,
                Show3Pointers = show3Pointers,
                ShowMade = showMade,
                ShowMissed = showMissed,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }
        
        /// <summary>
        /// Mirrors CreateShotChartPdf one parameter for one, but uses Type ShotAreas and the
        /// GenerateShotAreasReport generator.
        /// </summary>
        public void CreateShotAreasPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat,
            MatchTimeRange timeRange,
            long[] team1PlayerIds,
            long[] team2PlayerIds,
            bool show2Pointers,
            bool show3Pointers,
            bool showMade,
            bool showMissed)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateShotAreasReport(new ShotReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeRange = timeRange,
                Type = ShotReportType.ShotAreas,
                TeamOnePlayerIds = team1PlayerIds,
                TeamTwoPlayerIds = team2PlayerIds,
                Show2Pointers = show2Pointers,
                Show3Pointers = show3Pointers,
                ShowMade = showMade,
                ShowMissed = showMissed,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Same shape as the quarter-by-quarter method: a plain ReportContext with language, names
        /// format and time range.
        /// </summary>
        public void CreatePlayerEvaluationPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat,
            MatchTimeRange timeRange)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GeneratePlayerEvaluationReport(new ReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeRange = timeRange,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Takes no time range, so the context's TimeRange stays at its default for the start list.
        /// </summary>
        public void CreateStartListPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateStartListReport(new ReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Line-up analysis and rotations summary share GenerateRotationsReport and differ only in
        /// RotationsReportType; neither takes a time range.
        /// </summary>
        public void CreateLineUpAnalysisPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateRotationsReport(new RotationsReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                Type = RotationsReportType.LineUp,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Rotations summary variant of the shared rotations generator, built with
        /// RotationsReportType.Rotations.
        /// </summary>
        public void CreateRotationsSummaryPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateRotationsReport(new RotationsReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                Type = RotationsReportType.Rotations,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Plain ReportContext with no time range, so the context default applies.
        /// </summary>
        public void CreatePlayerPlusMinusPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GeneratePlayerPlusMinusReport(new ReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Leaves IsSimpleStyle at its default, which selects the full style of the Altavan box
        /// score generator.
        /// </summary>
        public void CreateAltavanBoxScorePdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat,
            MatchTimeRange timeRange)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateAltavanBoxScoreReport(new AltavanBoxScoreReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeRange = timeRange,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Identical to CreateAltavanBoxScorePdf except that IsSimpleStyle is true, which selects
        /// the simple style from the same generator.
        /// </summary>
        public void CreateAltavanSimpleBoxScorePdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat,
            MatchTimeRange timeRange)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateAltavanBoxScoreReport(new AltavanBoxScoreReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeRange = timeRange,
                IsSimpleStyle = true,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }
        
        /// <summary>
        /// Validates the extra sections first, so an unsupported type throws before any report is
        /// generated. The play-by-play filter goes into the game book context alongside the
        /// additional report types.
        /// </summary>
        public void CreateAltavanGameBookPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat,
            MatchTimeRange timeRange,
            ReportType[] additionalReports,
            PlayByPlayFilterModel playByPlayFilter)
        {
            ValidateGameBookAdditionalReports(additionalReports);

            // Unlike the other Create methods, a null language falls back directly to
            // LanguageDto.English and skips the fixture and global settings used by
            // DetermineReportsLanguage.
            var reportsLanguage = language ?? LanguageDto.English;

            var report = _reportsCreator.GenerateAltavanGameBookReport(new GameBookReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                AdditionalReportTypes = additionalReports,
                Filter = playByPlayFilter,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Throws UnsupportedReportTypeException on the first requested type missing from the
        /// ruleset's additional game book list, while an empty array passes. For example,
        /// [ShotChart, PlayByPlay] with only PlayByPlay allowed fails on ShotChart.
        /// </summary>
        private void ValidateGameBookAdditionalReports(ReportType[] reportTypes)
        {
            foreach (var reportType in reportTypes)
            {
                if (reportType.NotIn(GetAdditionalGameBookReportTypes()))
                {
                    throw new UnsupportedReportTypeException($"Unsupported type {reportType} for game book report.");
                }
            }
        }
        
        /// <summary>
        /// Same request mapping as CreatePlayByPlayPdf, but it uses the Altavan play-by-play
        /// generator.
        /// </summary>
        public void CreateAltavanPlayByPlayPdf(FilteredPlayByPlayRequestModel request)
        {
            var reportsLanguage = DetermineReportsLanguage(request.Language, request.FixtureId);

            var report = _reportsCreator.GenerateAltavanPlayByPlayReport(new PlayByPlayReportContext
            {
                FixtureId = request.FixtureId,
                Language = reportsLanguage,
                NamesFormat = request.PersonNameFormat,
                TimeRange = request.TimeRange,
                Filter = request.Filter,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(request.FixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Uses Type AltavanShotChart, while CreateAltavanShotAreasPdf below calls the same
        /// generator with Type ShotAreas.
        /// </summary>
        public void CreateAltavanShotChartPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat,
            MatchTimeRange timeRange,
            long[] team1PlayerIds,
            long[] team2PlayerIds,
            bool show2Pointers,
            bool show3Pointers,
            bool showMade,
            bool showMissed)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateAltavanShotChartReport(new ShotReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeRange = timeRange,
                Type = ShotReportType.AltavanShotChart,
                TeamOnePlayerIds = team1PlayerIds,
                TeamTwoPlayerIds = team2PlayerIds,
                Show2Pointers = show2Pointers,
                Show3Pointers = show3Pointers,
                ShowMade = showMade,
                ShowMissed = showMissed,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Takes the same parameters as CreateAltavanShotChartPdf, and the language goes through
        /// the usual fallback.
        /// </summary>
        public void CreateAltavanShotAreasPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat,
            MatchTimeRange timeRange,
            long[] team1PlayerIds,
            long[] team2PlayerIds,
            bool show2Pointers,
            bool show3Pointers,
            bool showMade,
            bool showMissed)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            // The shot areas variant goes through the ALTAVAN shot chart generator, and only Type =
            // ShotAreas tells it apart.
            var report = _reportsCreator.GenerateAltavanShotChartReport(new ShotReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeRange = timeRange,
                Type = ShotReportType.ShotAreas,
                TeamOnePlayerIds = team1PlayerIds,
                TeamTwoPlayerIds = team2PlayerIds,
                Show2Pointers = show2Pointers,
                Show3Pointers = show3Pointers,
                ShowMade = showMade,
                ShowMissed = showMissed,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Reads only the names format from the stored print settings of the fixture.
        /// </summary>
        public NamesFormat GetDefaultNamesFormat(string fixtureId)
        {
            var printSettings = _printManager.GetPrintSettings(fixtureId);
            // Like GetReportSettings, this falls back to the default names format when print settings are missing.
            return printSettings?.NamesFormat ?? default;
        }
        
        /// <summary>
        /// Altavan counterpart of CreateLineUpAnalysisPdf, using the Altavan rotations generator
        /// with RotationsReportType.LineUp.
        /// </summary>
        public void CreateAltavanLineUpAnalysisPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateAltavanRotationsReport(new RotationsReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                Type = RotationsReportType.LineUp,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Altavan counterpart of CreateRotationsSummaryPdf; it shares its generator with the
        /// line-up method above and differs only in Type.
        /// </summary>
        public void CreateAltavanRotationsSummaryPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateAltavanRotationsReport(new RotationsReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                Type = RotationsReportType.Rotations,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// Altavan counterpart of CreatePlayerPlusMinusPdf, with no time range, so the context
        /// default applies.
        /// </summary>
        public void CreateAltavanPlayerPlusMinusPdf(
            string fixtureId,
            LanguageDto? language,
            NamesFormat nameFormat)
        {
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            var report = _reportsCreator.GenerateAltavanPlayerPlusMinusReport(new ReportContext
            {
                FixtureId = fixtureId,
                Language = reportsLanguage,
                NamesFormat = nameFormat,
                TimeZone = _timeZone
            });

            _printManager.Landscape = report.Landscape;
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        #endregion
    }
}
