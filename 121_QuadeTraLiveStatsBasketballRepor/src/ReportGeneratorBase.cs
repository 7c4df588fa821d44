/*
 * Base class for report generators. GenerateReport stores the context, switches resource cultures,
 * has the subclass build header data and header, body and footer HTML, then renders a PDF using
 * paper size and margins from the fixture's ruleset. Subclasses supply the report type, the HTML
 * parts, the file name and the orientation, and read the current run's settings through Context.
 * Context is instance state reset to Default after each run, so two runs on one instance at the
 * same time would share it.
 */
using System;
using System.IO;
using System.Reflection;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Reporting;
using QuadeTra.Logging;
using RazorLight;

using PageMargins = QuadeTra.LiveStats.Reporting.PageMargins;
using ReportType = QuadeTra.LiveStats.Basketball.DataContracts.Printing.ReportType;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    public abstract class ReportGeneratorBase
    {
        protected readonly ScoreService ScoreService;
        protected readonly IGameAggregator GameAggregator;
        protected readonly IGameRulesetProvider GameRulesetProvider;
        protected readonly IRazorLightEngine RazorLightEngine;
        protected readonly IReportPdfGenerator ReportPdfGenerator;
        protected readonly IPrintSettingsProvider PrintSettingsProvider;

        protected ReportContext Context { get; private set; } = ReportContext.Default;

        private static readonly ILogger _logger = LoggerManager.GetLogger<ReportGeneratorBase>();

        protected ReportGeneratorBase(IGameAggregator gameAggregator,
                                      ScoreService scoreService,
                                      IGameRulesetProvider gameRulesetProvider,
                                      IPrintSettingsProvider printSettingsProvider,
                                      IReportPdfGenerator reportPdfGenerator,
                                      IRazorLightEngine razorLightEngine)
        {
            GameAggregator = gameAggregator;
            PrintSettingsProvider = printSettingsProvider;
            ReportPdfGenerator = reportPdfGenerator;

            ScoreService = scoreService;
            GameRulesetProvider = gameRulesetProvider;
            RazorLightEngine = razorLightEngine;
        }

        /// <summary>
        /// The order matters: ConstructHeaderData runs before any HTML is generated so the header
        /// can use its data, and all generation happens inside the LocalizedResources scope so
        /// resource strings follow Context.Language.
        /// </summary>
        public Report GenerateReport(ReportContext context)
        {
            _logger.Info($"[{context.FixtureId}] Starting report generation.");
            try
            {
                // Set before LocalizedResources and the abstract calls, all of which read Context.
                Context = context;

                using var lr = new LocalizedResources(Context.Language);

                    var reportName = ReportType.Text();

                    // The generation date is local machine time, not the context's time zone.
                    ConstructHeaderData(reportName, DateTime.Now);

                    var reportHeaderHtml = GenerateReportHeaderHtml(ReportType);
                    var reportBodyHtml = GenerateReportBodyHtml();
                    var reportFooterHtml = GenerateReportFooterHtml(ReportType);

                    var pageOrientation = ReportPageOrientationPortrait ? PageOrientation.Portrait : PageOrientation.Landscape;

                // Paper kind and margins come from this fixture's ruleset, while PrintManager uses
                // the default ruleset when printing.
                var ruleset = GameRulesetProvider.GetGameRuleset(Context.FixtureId);
                var paperKindRuleset = ruleset.Report.Configuration.PaperKind.ToReportPaperKind();
                var marginsRuleset = ruleset.Report.Configuration.PageMargins.ToReportPageMargins();

                    var reportBytes = ReportPdfGenerator.GeneratePdfReport(reportHeaderHtml, reportFooterHtml,
                        reportBodyHtml, pageOrientation, paperKindRuleset, marginsRuleset);

                    _logger.Info($"[{Context.FixtureId}] Returning generated report bytes.");

                return new Report(ReportType, FormatReportName(), reportBytes, !ReportPageOrientationPortrait);
            }
            catch (Exception e)
            {
                // Logged with the report type and rethrown unchanged; the finally block still
                // resets Context.
                _logger.Error(e, "Error generating report: {0}", ReportType);
                throw;
            }
            finally
            {
                // Runs on success and on failure, so the next run starts from Default.
                Context = ReportContext.Default;
            }
        }

        /// <summary>
        /// Reads an embedded resource named after the ReportsManager namespace plus the key; e.g.
        /// key "Box.cshtml" becomes that namespace followed by ".Box.cshtml". Throws
        /// InvalidOperationException when no such resource exists.
        /// </summary>
        public static string GetReportTemplate(string key)
        {
            var s = typeof(ReportsManager).Namespace + "." + key;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(s))
            {
                if (stream == null)
                {
                    throw new InvalidOperationException("Unable to find '" + s + "' as an embedded resource");
                }

                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Only Arabic is treated as right-to-left.
        /// </summary>
        protected bool IsRtlLanguage()
        {
            return Context.Language == LanguageDto.Arabic;
        }

        protected abstract string GenerateReportHeaderHtml(ReportType reportType);
        protected abstract string GenerateReportFooterHtml(ReportType reportType);
        protected abstract string GenerateReportBodyHtml();

        protected abstract ReportType ReportType { get; }
        public abstract string[] TemplatePaths { get; }
        public abstract string[] DefaultTemplatePaths { get; }

        protected abstract void ConstructHeaderData(string reportName, DateTime reportGenerationDate);

        protected abstract string FormatReportName();

        /// <summary>
        /// Portrait unless overridden; the returned Report's Landscape flag is the negation of this
        /// value.
        /// </summary>
        public virtual bool ReportPageOrientationPortrait => true;
    }

}
