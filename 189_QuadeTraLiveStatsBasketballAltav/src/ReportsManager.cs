/*
 * Builds basketball game reports as PDFs for a fixture and either hands them to subscribers of
 * ReportGenerated or sends them straight to the printer. The constructor stores the read-model
 * aggregators and print services, then builds one generator per report type in a dictionary keyed
 * by generator type. That single instance is reused by every request for its report. Each public
 * Create...Pdf method calls a private Generate method that fetches the generator, sets its
 * per-report properties, resolves the language through DetermineReportsLanguage and calls
 * GenerateReport, then raises the event. DoQuickPrint takes the same private path, but picks the
 * report and its options from the fixture's stored print settings and passes the bytes to the
 * print manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayByPlay;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerEvaluation;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerPlusMinus;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.QuarterByQuarterScoring;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Scoresheet;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ShotReports;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.StartList;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;
using LanguageDto = QuadeTra.LiveStats.DataContracts.LanguageDto;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService
{
    /// <summary>
    /// Keeps no per-fixture data of its own, so one instance serves any fixture id passed to its
    /// methods. The per-request options live on the shared generator instances instead.
    /// </summary>
    public class ReportsManager
    {
        /// <summary>
        /// The five aggregators are passed into the generators. Only the game details aggregator is
        /// also queried directly here, for game details, license options and rosters.
        /// </summary>
        private readonly BoxScoreReadModelAggregator boxScoreAggregator;
        private readonly PlayByPlayReadModelAggregator playByPlayAggregator;
        private readonly ScoreReadModelAggregator scoreAggregator;
        private readonly PlayersOnCourtReadModelAggregator playersOnCourAggregator;
        private readonly GameDetailsReadModelAggregator gameDetailsAggregator;
        private readonly IGlobalConfigurationManager configManager;
        private readonly IPrintManager printManager;
        private readonly IPdfGeneratorToolProvider pdfGeneratorToolProvider;
        private readonly ILocalGamesRepository localGamesRepository;

        /// <summary>
        /// Maps each generator's concrete type to its one instance. It is filled once by
        /// InitializeGenerators and read through GetGenerator, so a generator left out of this map
        /// makes its Generate method throw.
        /// </summary>
        private Dictionary<Type, ReportGeneratorBase> reportGenerators;

        public ReportsManager(BoxScoreReadModelAggregator boxScoreAggregator,
            PlayByPlayReadModelAggregator playByPlayAggregator,
            ScoreReadModelAggregator scoreAggregator,
            PlayersOnCourtReadModelAggregator playersOnCourAggregator,
            GameDetailsReadModelAggregator gameDetailsAggregator,
            IGlobalConfigurationManager configManager,
            IPrintManager printManager,
            IPdfGeneratorToolProvider pdfGeneratorToolProvider,
            ILocalGamesRepository localGamesRepository)
        {
            this.boxScoreAggregator = boxScoreAggregator;
            this.playByPlayAggregator = playByPlayAggregator;
            this.scoreAggregator = scoreAggregator;
            this.playersOnCourAggregator = playersOnCourAggregator;
            this.gameDetailsAggregator = gameDetailsAggregator;
            this.configManager = configManager;
            this.printManager = printManager;
            this.pdfGeneratorToolProvider = pdfGeneratorToolProvider;
            this.localGamesRepository = localGamesRepository;

            // Must run after the assignments above, because it reads those fields. Calling it
            // earlier would hand null dependencies to every generator.
            InitializeGenerators();
        }

        private void InitializeGenerators()
        {
            // Every generator receives the game details and score aggregators, the print manager
            // and the PDF tool provider. Some also get further sources: for example, start list
            // gets the local games repository, and rotations and plus-minus get the
            // players-on-court and box score aggregators.
            this.reportGenerators = new Dictionary<Type, ReportGeneratorBase>
            {
                {
                    typeof (BoxScoreReportGenerator),
                    new BoxScoreReportGenerator(this.gameDetailsAggregator, this.scoreAggregator,
                        this.boxScoreAggregator, this.printManager, this.pdfGeneratorToolProvider)
                },
                {
                    typeof (PlayByPlayReportGenerator),
                    new PlayByPlayReportGenerator(this.gameDetailsAggregator, this.scoreAggregator,
                        this.playByPlayAggregator, this.printManager, this.pdfGeneratorToolProvider)
                },
                {
                    typeof (PlayerEvaluationReportGenerator),
                    new PlayerEvaluationReportGenerator(this.gameDetailsAggregator, this.scoreAggregator,
                        this.boxScoreAggregator, this.playByPlayAggregator, this.playersOnCourAggregator,
                        this.printManager, this.pdfGeneratorToolProvider)
                },
                {
                    typeof (ScoresheetReportGenerator),
                    new ScoresheetReportGenerator(this.gameDetailsAggregator, this.scoreAggregator, this.printManager,
                        this.pdfGeneratorToolProvider)
                },
                {
                    typeof (ShotReportGenerator),
                    new ShotReportGenerator(this.gameDetailsAggregator, this.scoreAggregator, this.printManager,
                        this.pdfGeneratorToolProvider)
                },
                {
                    typeof (QuarterByQuarterReportGenerator),
                    new QuarterByQuarterReportGenerator(this.gameDetailsAggregator, this.scoreAggregator,
                        this.printManager, this.pdfGeneratorToolProvider)
                },
                {
                    typeof (StartListReportGenerator),
                    new StartListReportGenerator(this.gameDetailsAggregator, this.scoreAggregator, this.printManager,
                        this.pdfGeneratorToolProvider, this.localGamesRepository)
                },
                {
                    typeof (RotationsReportGenerator),
                    new RotationsReportGenerator(this.gameDetailsAggregator, this.scoreAggregator, this.printManager,
                        this.pdfGeneratorToolProvider, this.playersOnCourAggregator, this.boxScoreAggregator)
                },
                {
                    typeof (PlayerPlusMinusReportGenerator),
                    new PlayerPlusMinusReportGenerator(this.gameDetailsAggregator, this.scoreAggregator,
                        this.playersOnCourAggregator, this.boxScoreAggregator, this.printManager,
                        this.pdfGeneratorToolProvider)
                }
            };
        }

        /// <summary>
        /// Used only by CompileTemplate to record template compilation failures.
        /// </summary>
        private static readonly QuadeTra.Logging.ILogger Logger =
            QuadeTra.Logging.LoggerManager.GetLogger<ReportsManager>();

        /// <summary>
        /// Raised by each Create...Pdf method with the fixture id, report name and PDF bytes.
        /// DoQuickPrint does not raise it. With no subscriber the report is still generated and its
        /// bytes are dropped.
        /// </summary>
        public event EventHandler<ReportGeneratedEventArgs> ReportGenerated;

        /// <summary>
        /// Renders all templates in advance.
        /// 
        /// We do this because template compilation consumes a lot of memory
        /// and we don’t want to have this happen while the user is actually requesting reports,
        /// so best to do it as soon as the app starts and the user isn’t using it at the time.
        /// </summary>
        public void PreloadTemplates()
        {
            new PeriodTime(1, false, 10.Minutes());

            // For each generator its own template paths are compiled, followed by the shared
            // default paths. Because the default list sits inside the outer loop, it is passed to
            // CompileTemplate once per registered generator.
            foreach (var generator in this.reportGenerators.Values)
            {
                foreach (var templateName in generator.TemplatePaths)
                {
                    CompileTemplate(templateName);
                }

                foreach (var templateName in ReportGeneratorBase.DefaultTemplatePaths)
                {
                    CompileTemplate(templateName);
                }
            }
        }

        /// <summary>
        /// Loads a template by name and compiles it with RazorEngine, using the same name as the
        /// key it is registered under.
        /// </summary>
        private static void CompileTemplate(string templateName)
        {
            // RunCompile both compiles and runs the template, and no model is supplied here, so
            // running can fail with binder or null reference errors after the compile itself.
            // Those two are ignored without logging. Any other exception is logged with the
            // template name and also swallowed, so one failure never stops PreloadTemplates.
            try
            {
                string template = ReportGeneratorBase.GetReportTemplate(templateName);
                RazorEngine.Engine.Razor.RunCompile(template, templateName);
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
            {
            }
            catch (NullReferenceException)
            {
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to precompile report template: {0}", templateName);
            }
        }

        /// <summary>
        /// Prints the fixture's configured quick-print report without raising ReportGenerated. When
        /// there are no print settings, or they carry no quick-print settings, the null-conditional
        /// read yields null and the method returns without printing.
        /// </summary>
        public void DoQuickPrint(string fixtureId)
        {
            var settings = this.printManager.GetPrintSettings(fixtureId);
            var quickPrintSettings = settings?.QuickPrintSettings;
            if (quickPrintSettings == null)
                return;

            // The configured language is converted to LanguageDto by member name through ToString
            // and Enum.Parse, so both enums must share names; a name LanguageDto lacks throws
            // ArgumentException. Without default print settings the language stays null, and each
            // Generate method then falls back through DetermineReportsLanguage.
            LanguageDto? configuredReportsLanguage = settings.DefaultPrintSettings == null ? null : Enum.Parse<LanguageDto>(settings.DefaultPrintSettings.Language.ToString());
            NamesFormat configuredNamesFormat = settings.NamesFormat;
            // Every branch passes a null time range where one exists and the fixture's configured
            // names format. The branch ends by sending the PDF bytes to QuickPrintPdf for the same
            // fixture.
            switch (quickPrintSettings.ReportType)
            {
                case ReportType.StandardBoxScore:
                case ReportType.AdvancedBoxScore:
                case ReportType.AltavelBoxScore:
                    // ReportType is cast straight to BoxScoreType, which works only while these
                    // three members have the same numeric values as their BoxScoreType
                    // counterparts. includeEfficiency keeps its default of true here.
                    var boxscoreReport = GenerateBoxScore(fixtureId, language: configuredReportsLanguage,
                        nameFormat: configuredNamesFormat, timeRange: null,
                        boxScoreType: (BoxScoreType)quickPrintSettings.ReportType);
                    this.printManager.QuickPrintPdf(fixtureId, boxscoreReport.Bytes);
                    break;
                case ReportType.PlayByPlay:
                case ReportType.PlayByPlayScoring:
                    // Both play-by-play cases share one generator. scoringPbP is true only when
                    // the setting is PlayByPlayScoring.
                    var playByPlayReport = GeneratePlayByPlay(fixtureId, language: configuredReportsLanguage,
                        nameFormat: configuredNamesFormat, timeRange: null,
                        scoringPbP: quickPrintSettings.ReportType == ReportType.PlayByPlayScoring);
                    this.printManager.QuickPrintPdf(fixtureId, playByPlayReport.Bytes);
                    break;
                case ReportType.QuarterByQuarter:
                    var quarterByQuarterReport = GenerateQuarterByQuarter(fixtureId, language: configuredReportsLanguage,
                        nameFormat: configuredNamesFormat, timeRange: null);
                    this.printManager.QuickPrintPdf(fixtureId, quarterByQuarterReport.Bytes);
                    break;
                case ReportType.ScoreSheet:
                    // The language is passed positionally as a nullable value, so unlike
                    // CreateScoresheetPdf this path can fall back to the configured language.
                    var scoresheetReport = GenerateScoresheet(fixtureId, configuredReportsLanguage,
                        nameFormat: configuredNamesFormat);
                    this.printManager.QuickPrintPdf(fixtureId, scoresheetReport.Bytes);
                    break;
                case ReportType.ShotAreas:
                    // Quick-print shot reports cover every active player of both teams, with all
                    // shot filters on; see GenerateFullShotReport.
                    var shotAreasReport = GenerateFullShotReport(fixtureId, language: configuredReportsLanguage,
                        nameFormat: configuredNamesFormat, type: ShotReportType.ShotAreas);
                    this.printManager.QuickPrintPdf(fixtureId, shotAreasReport.Bytes);
                    break;
                case ReportType.ShotChart:
                    var shotChartReport = GenerateFullShotReport(fixtureId, language: configuredReportsLanguage,
                        nameFormat: configuredNamesFormat, type: ShotReportType.ShotChart);
                    this.printManager.QuickPrintPdf(fixtureId, shotChartReport.Bytes);
                    break;
                case ReportType.StartList:
                    var startListReport = GenerateStartListReport(fixtureId, language: configuredReportsLanguage,
                        nameFormat: configuredNamesFormat);
                    this.printManager.QuickPrintPdf(fixtureId, startListReport.Bytes);
                    break;
                case ReportType.PlayerPlusMinus:
                    var plusMinusReport = GeneratePlayerPlusMinusReport(fixtureId, language: configuredReportsLanguage,
                        nameFormat: configuredNamesFormat);
                    this.printManager.QuickPrintPdf(fixtureId, plusMinusReport.Bytes);
                    break;
                // These three report types have Create...Pdf methods but no quick-print path.
                // Choosing one of them in the settings makes quick print throw
                // NotSupportedException instead of printing.
                case ReportType.PlayerEvaluation:
                case ReportType.LineUpAnalysis:
                case ReportType.RotationsSummary:
                    throw new NotSupportedException($"Report {quickPrintSettings.ReportType} is not supported.");
                // Reached by any ReportType value not matched above, such as a numeric value with
                // no defined member.
                default:
                    throw new InvalidOperationException(
                        $"Unknown report type encountered: {quickPrintSettings.ReportType}.");
            }
        }

        public void PrintReport(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided)
        {
            this.printManager.PrintPdf(pdfBytes, printerName, numberOfCopies, twoSided);
        }

        /// <summary>
        /// Read from the game details aggregator's current read model for the fixture.
        /// </summary>
        public Period GetLastStartedPeriod(string fixtureId)
        {
            var gameDetails = this.gameDetailsAggregator.GetGameDetails(fixtureId);
            return gameDetails.LastStartedPeriod;
        }

        #region BoxScore
        /// <summary>
        /// includeEfficiency matters only for the Altavel box score type, and only when the license
        /// allows changing how efficiency is displayed; see GenerateBoxScore.
        /// </summary>
        public void CreateBoxScorePdf(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange, BoxScoreType boxScoreType,
            bool includeEfficiency = true)
        {
            var report = GenerateBoxScore(fixtureId, language, nameFormat, timeRange, boxScoreType, includeEfficiency);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        private Report GenerateBoxScore(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange, BoxScoreType boxScoreType,
            bool includeEfficiency = true)
        {
            // The shared generator keeps these properties between calls. Every property the box
            // score depends on is therefore assigned here before GenerateReport.
            var reportGenerator = GetGenerator<BoxScoreReportGenerator>();
            reportGenerator.TimeRange = timeRange;
            reportGenerator.BoxScoreType = boxScoreType;
            var licenseOptions = this.gameDetailsAggregator.GetLicenseOptions(fixtureId);
            // ShowEfficiency and ShowCommissioner are reset from the license and from true on
            // every call. This stops an earlier Altavel request from leaking its values into a
            // standard or advanced box score.
            reportGenerator.ShowEfficiency = licenseOptions.ShowEfficiency;
            reportGenerator.ShowCommissioner = true;
            // For the Altavel type the commissioner is hidden, and includeEfficiency replaces the
            // license value only when AllowChangeEfficiencyDisplay is set. Example: license
            // ShowEfficiency true, AllowChangeEfficiencyDisplay false, includeEfficiency false
            // gives efficiency shown. With AllowChangeEfficiencyDisplay true the same request
            // hides it.
            if (boxScoreType == BoxScoreType.Altavel)
            {
                reportGenerator.ShowCommissioner = false;
                if (licenseOptions.AllowChangeEfficiencyDisplay)
                {
                    reportGenerator.ShowEfficiency = includeEfficiency;
                }
            }

            // Resolved per call, so a null language picks up the fixture's current print settings
            // at generation time.
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }
        #endregion BoxScore

        #region PlayByPlay
        public void CreatePlayByPlayPdf(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange, bool scoringPbP)
        {
            var report = GeneratePlayByPlay(fixtureId, language, nameFormat, timeRange, scoringPbP);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        private Report GeneratePlayByPlay(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange, bool scoringPbP)
        {
            var reportGenerator = GetGenerator<PlayByPlayReportGenerator>();
            reportGenerator.TimeRange = timeRange;
            // Must be set on every call, because the single instance otherwise keeps whichever
            // variant the previous request chose.
            reportGenerator.IsScoringPlayByPlay = scoringPbP;

            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }
        #endregion PlayByPlay

        #region QuarterByQuarter
        public void CreateQuarterByQuarterPdf(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange)
        {
            var report = GenerateQuarterByQuarter(fixtureId, language, nameFormat, timeRange);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        private Report GenerateQuarterByQuarter(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange)
        {
            var reportGenerator = GetGenerator<QuarterByQuarterReportGenerator>();
            // The time range is the only option set for this report. Quick print passes null.
            reportGenerator.TimeRange = timeRange;

            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }
        #endregion QuarterByQuarter

        #region Scoresheet

        /// <summary>
        /// The language here is non-nullable and converts implicitly to LanguageDto? in
        /// GenerateScoresheet. This path therefore always uses the caller's language and never the
        /// configured fallback.
        /// </summary>
        public void CreateScoresheetPdf(string fixtureId, LanguageDto language, NamesFormat nameFormat)
        {
            var report = GenerateScoresheet(fixtureId, language, nameFormat);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        private Report GenerateScoresheet(string fixtureId, LanguageDto? language, NamesFormat nameFormat)
        {
            // No generator properties are set for the scoresheet; only the fixture, language and
            // names format reach GenerateReport.
            var reportGenerator = GetGenerator<ScoresheetReportGenerator>();
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }
        #endregion Scoresheet

        #region ShotCharts
        /// <summary>
        /// Shot chart and shot areas share one ShotReportGenerator and differ only in the
        /// ShotReportType set in their Generate methods. The player id arrays and the four filter
        /// flags are passed through unchanged.
        /// </summary>
        public void CreateShotChartPdf(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange, int[] team1PlayerIds, int[] team2PlayerIds, bool show2Pointers,
            bool show3Pointers, bool showMade, bool showMissed)
        {
            var report = GenerateShotChartReport(fixtureId,
                language,
                nameFormat,
                timeRange,
                team1PlayerIds,
                team2PlayerIds,
                show2Pointers,
                show3Pointers,
                showMade,
                showMissed);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        private Report GenerateShotChartReport(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange, int[] team1PlayerIds, int[] team2PlayerIds,
            bool show2Pointers, bool show3Pointers, bool showMade, bool showMissed)
        {
            var reportGenerator = GetGenerator<ShotReportGenerator>();
            // Set on every call because the same instance also serves the shot areas and full shot
            // reports. Leaving it out would render whatever type the previous request set.
            reportGenerator.ShotReportType = ShotReportType.ShotChart;
            reportGenerator.TimeRange = timeRange;
            reportGenerator.Team1PlayerIds = team1PlayerIds;
            reportGenerator.Team2PlayerIds = team2PlayerIds;
            reportGenerator.Show2Pointers = show2Pointers;
            reportGenerator.Show3Pointers = show3Pointers;
            reportGenerator.ShowMade = showMade;
            reportGenerator.ShowMissed = showMissed;

            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }

        /// <summary>
        /// Same inputs as CreateShotChartPdf; only the report type that reaches the generator
        /// differs.
        /// </summary>
        public void CreateShotAreasPdf(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange, int[] team1PlayerIds, int[] team2PlayerIds, bool show2Pointers, bool show3Pointers, bool showMade, bool showMissed)
        {
            var report = CreateShotAreasReport(fixtureId,
                language,
                nameFormat,
                timeRange,
                team1PlayerIds,
                team2PlayerIds,
                show2Pointers,
                show3Pointers,
                showMade,
                showMissed);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        private Report CreateShotAreasReport(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange, int[] team1PlayerIds, int[] team2PlayerIds, bool show2Pointers, bool show3Pointers, bool showMade, bool showMissed)
        {
            var reportGenerator = GetGenerator<ShotReportGenerator>();
            // Apart from ShotAreas here, every assignment matches GenerateShotChartReport, so a
            // new shot option must be set in both methods and in GenerateFullShotReport.
            reportGenerator.ShotReportType = ShotReportType.ShotAreas;
            reportGenerator.TimeRange = timeRange;
            reportGenerator.Team1PlayerIds = team1PlayerIds;
            reportGenerator.Team2PlayerIds = team2PlayerIds;
            reportGenerator.Show2Pointers = show2Pointers;
            reportGenerator.Show3Pointers = show3Pointers;
            reportGenerator.ShowMade = showMade;
            reportGenerator.ShowMissed = showMissed;

            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }

        /// <summary>
        /// Builds the shot report used by quick print, covering the active players of both teams
        /// with every filter switched on. Each team's ids are the ids of players flagged active, in
        /// roster order. Example: players 4, 7 and 9 with only 7 inactive yield [4, 9].
        /// </summary>
        private Report GenerateFullShotReport(string fixtureId, LanguageDto? language, NamesFormat nameFormat, ShotReportType type)
        {
            // Game details is read first because the player lists come from it.
            var gameDetails = this.gameDetailsAggregator.GetGameDetails(fixtureId);
            var reportGenerator = GetGenerator<ShotReportGenerator>();
            reportGenerator.Team1PlayerIds =
                gameDetails.Team1.Players.Where(p => p.IsActive).Select(p => p.PlayerId).ToArray();
            reportGenerator.Team2PlayerIds =
                gameDetails.Team2.Players.Where(p => p.IsActive).Select(p => p.PlayerId).ToArray();
            reportGenerator.ShotReportType = type;
            // Reset explicitly because an earlier shot chart or areas request may have left a time
            // range on the shared generator.
            reportGenerator.TimeRange = null;
            reportGenerator.Show2Pointers = true;
            reportGenerator.Show3Pointers = true;
            reportGenerator.ShowMade = true;
            reportGenerator.ShowMissed = true;

            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }

        #endregion ShotCharts

        #region Evaluations
        /// <summary>
        /// Available on demand only; DoQuickPrint rejects PlayerEvaluation with
        /// NotSupportedException.
        /// </summary>
        public void CreatePlayerEvaluationPdf(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange)
        {
            var report = CreatePlayerEvaluationReport(fixtureId, language, nameFormat, timeRange);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        private Report CreatePlayerEvaluationReport(string fixtureId, LanguageDto? language, NamesFormat nameFormat, MatchTimeRange timeRange)
        {
            var reportGenerator = GetGenerator<PlayerEvaluationReportGenerator>();
            // The time range is the only option set for this report.
            reportGenerator.TimeRange = timeRange;

            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);

            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }
        #endregion Evaluations

        #region StartList
        public void CreateStartListPdf(string fixtureId, LanguageDto? language, NamesFormat nameFormat)
        {
            var report = GenerateStartListReport(fixtureId, language, nameFormat);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        private Report GenerateStartListReport(string fixtureId, LanguageDto? language, NamesFormat nameFormat)
        {
            // No per-call generator properties; the start list generator's extra source is the
            // local games repository it received at construction.
            var reportGenerator = GetGenerator<StartListReportGenerator>();
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);
            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }
        #endregion StartList

        #region Rotations
        /// <summary>
        /// Line-up analysis and rotations summary share RotationsReportGenerator and differ only in
        /// the RotationsReportType passed to GenerateRotationsReport.
        /// </summary>
        public void CreateLineUpAnalysisPdf(string fixtureId, LanguageDto? language, NamesFormat nameFormat)
        {
            var report = GenerateRotationsReport(fixtureId, language, nameFormat, RotationsReportType.LineUp);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        public void CreateRotationsSummaryPdf(string fixtureId, LanguageDto? language, NamesFormat nameFormat)
        {
            var report = GenerateRotationsReport(fixtureId, language, nameFormat, RotationsReportType.Rotations);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        private Report GenerateRotationsReport(string fixtureId, LanguageDto? language, NamesFormat nameFormat, RotationsReportType reportType)
        {
            var reportGenerator = GetGenerator<RotationsReportGenerator>();
            // Set on every call so the shared instance renders the requested variant, not the one
            // from the previous request.
            reportGenerator.RotationsReportType = reportType;
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);
            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }
        #endregion Rotations

        #region PlayerPlusMinus
        public void CreatePlayerPlusMinusPdf(string fixtureId, LanguageDto? language, NamesFormat nameFormat)
        {
            var report = GeneratePlayerPlusMinusReport(fixtureId, language, nameFormat);
            ReportGenerated?.Invoke(this, new ReportGeneratedEventArgs(fixtureId, report.Name, report.Bytes));
        }

        /// <summary>
        /// No time range or other option is set for the plus-minus report, so it is produced the
        /// same way from both the on-demand and the quick-print path.
        /// </summary>
        private Report GeneratePlayerPlusMinusReport(string fixtureId, LanguageDto? language, NamesFormat nameFormat)
        {
            var reportGenerator = GetGenerator<PlayerPlusMinusReportGenerator>();
            var reportsLanguage = DetermineReportsLanguage(language, fixtureId);
            return reportGenerator.GenerateReport(fixtureId, reportsLanguage, nameFormat);
        }
        #endregion PlayerPlusMinus

        public GameRulesInfoDto GetGameRules(string fixtureId)
        {
            // The game rules come from the same game details read model that GetLastStartedPeriod
            // uses.
            var gameDetails = this.gameDetailsAggregator.GetGameDetails(fixtureId);
            return gameDetails.GameRules;
        }

        /// <summary>
        /// Resolves the report language in three steps. An explicit language wins; otherwise the
        /// fixture's print language from the print manager is used; otherwise the global
        /// ReportsLanguage from configuration. Example: a null proposal and no fixture print
        /// language give the configured default.
        /// </summary>
        public LanguageDto DetermineReportsLanguage(LanguageDto? proposedLanguage, string fixtureId)
        {
            if (proposedLanguage != null)
                return proposedLanguage.Value;
            var configuredPrintLanguage = this.printManager.GetFixturePrintLanguage(fixtureId);
            if (configuredPrintLanguage == null)
                return this.configManager.Configuration.ReportsLanguage;
            // Converts by member name, so a print language whose name has no LanguageDto member
            // makes Enum.Parse throw ArgumentException.
            return Enum.Parse<LanguageDto>(configuredPrintLanguage.Value.ToString());
        }

        public BoxScoreType GetConfiguredBoxScoreType(string fixtureId)
        {
            var settings = this.printManager.GetPrintSettings(fixtureId);
            // With no print settings for the fixture, the result is default(BoxScoreType), the
            // enum's zero value.
            return settings?.DefaultBoxScoreType ?? default(BoxScoreType);
        }

        public NamesFormat GetConfiguredNamesFormat(string fixtureId)
        {
            var settings = this.printManager.GetPrintSettings(fixtureId);
            // With no print settings, the result is the zero value of NamesFormat. DoQuickPrint
            // instead reads NamesFormat directly from settings it has already checked.
            return settings?.NamesFormat ?? default(NamesFormat);
        }

        public bool IsChangingOfNamesFormatAllowed(string fixtureId)
        {
            var gameDetails = this.gameDetailsAggregator.GetGameDetails(fixtureId);
            // True when the fixture has no game details; otherwise the license's
            // NameDisplayInternationalFormat flag decides.
            var isChangeingOfNamesFormatAllowed = gameDetails?.LicenseOptions.NameDisplayInternationalFormat ?? true;
            return isChangeingOfNamesFormatAllowed;
        }

        public PrintSettings GetPrintSettings(string fixtureId)
        {
            var settings = this.printManager.GetPrintSettings(fixtureId);
            // Returns only the default print settings part, or null when the fixture has no print
            // settings at all.
            return settings?.DefaultPrintSettings;
        }

        /// <summary>
        /// Looks up by the exact type argument, so a base or derived type of a registered generator
        /// is not found. An unregistered type throws ArgumentException rather than returning null.
        /// The cast cannot fail, because each key is the type of its own value.
        /// </summary>
        private T GetGenerator<T>() where T : ReportGeneratorBase
        {
            ReportGeneratorBase generator;
            if (this.reportGenerators.TryGetValue(typeof(T), out generator))
            {
                return (T)generator;
            }

            throw new ArgumentException($"Could not get generator of type {typeof(T)}");
        }
    }
}
