/*
 * Base class for PDF report generators. GenerateReport builds the header, footer and body HTML for
 * one fixture, hands all three to the PDF generator and wraps the bytes with the report's name.
 * Subclasses supply the name, type and body. The header and footer come from Razor templates
 * filled with the fixture's reporting settings and shared match state, and subclasses may override
 * them. Any failure is logged with the report type and rethrown.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Reporting.Printing;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Reporting;
using QuadeTra.Logging;
using QuadeTra.eScoresheet.Volleyball.Reporting.ReportFooter;
using QuadeTra.eScoresheet.Volleyball.Reporting.ReportHeader;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Generators
{
    public abstract class ReportGeneratorBase
    {
        /// <summary>
        /// Virtual template paths passed to the Razor compiler by the default header and footer
        /// methods.
        /// </summary>
        protected const string ReportHeaderTemplateName = "~/ReportHeader/ReportHeaderTemplate.cshtml";
        protected const string ReportFooterTemplateName = "~/ReportFooter/ReportFooterTemplate.cshtml";

        private static readonly ILogger Logger = LoggerManager.GetLogger<ReportGeneratorBase>();

        private readonly IReportPdfGenerator _reportPdfGenerator;

        protected abstract string ReportName { get; }
        protected abstract ReportType ReportType { get; }

        /// <summary>
        /// Each subclass renders its own body HTML for the fixture, which runs after the header and
        /// footer have been built.
        /// </summary>
        protected abstract string GenerateReportBodyHtml(string fixtureId);

        protected ISharedActionAggregator ActionAggregator { get; }

        protected IRazorTemplateCompiler RazorTemplateCompiler { get; }

        protected IPrintManager PrintManager { get; }

        protected ReportGeneratorBase(ISharedActionAggregator actionAggregator, IPrintManager printManager, IReportPdfGenerator reportPdfGenerator, IRazorTemplateCompiler razorTemplateCompiler)
        {
            // All four collaborators are required, and a null one stops construction before any
            // property is assigned.
            Guard.ArgumentNotNull(actionAggregator, nameof(actionAggregator));
            Guard.ArgumentNotNull(printManager, nameof(printManager));
            Guard.ArgumentNotNull(reportPdfGenerator, nameof(reportPdfGenerator));
            Guard.ArgumentNotNull(razorTemplateCompiler, nameof(razorTemplateCompiler));

            PrintManager = printManager;
            _reportPdfGenerator = reportPdfGenerator;
            RazorTemplateCompiler = razorTemplateCompiler;
            ActionAggregator = actionAggregator;
        }

        public ReportBytes GenerateReport(string fixtureId)
        {
            try
            {
                var reportHeaderHtml = GenerateReportHeaderHtml(fixtureId);
                var reportFooterHtml = GenerateReportFooterHtml(fixtureId);
                var reportBodyHtml = GenerateReportBodyHtml(fixtureId);

                // Every report from this base is rendered in landscape, whatever the subclass puts
                // in the body.
                var pdfReportBytes = _reportPdfGenerator.GeneratePdfReport(reportHeaderHtml, reportFooterHtml, reportBodyHtml, PageOrientation.Landscape);

                return new ReportBytes(ReportName, pdfReportBytes);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error generating report: {0}", ReportType);

                // A bare throw keeps the original stack trace, so callers still see the real
                // failure after it has been logged.
                throw;
            }
        }

        protected virtual string GenerateReportHeaderHtml(string fixtureId)
        {
            var reportingSettings = PrintManager.GetReportingSettings(fixtureId);
            var reportHeaderSettings = reportingSettings.ReportsHeader;
            var sharedValue = ActionAggregator.GetSharedValue(fixtureId);

            // The header stamps the local time of generation and takes the game details from the
            // fixture's shared match state.
            var reportHeaderModel = new ReportHeaderModel(ReportType, ReportName, DateTime.Now, sharedValue.Setup.GameDetails, reportHeaderSettings);

            return RazorTemplateCompiler.Compile(ReportHeaderTemplateName, reportHeaderModel);
        }

        protected virtual string GenerateReportFooterHtml(string fixtureId)
        {
            var reportingSettings = PrintManager.GetReportingSettings(fixtureId);
            // Settings are fetched again here rather than shared with the header. The
            // null-conditional read leaves ImageBase64 null when no reporting settings exist;
            // otherwise the footer settings are placed in the model as they are.
            var reportFooterSettings = reportingSettings?.ReportsFooter;
            var reportFooterModel = new ReportFooterModel()
            {
                ImageBase64 = reportFooterSettings
            };

            return RazorTemplateCompiler.Compile(ReportFooterTemplateName, reportFooterModel);
        }
    }
}
