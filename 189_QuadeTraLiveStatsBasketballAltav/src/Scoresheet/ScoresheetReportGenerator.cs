/*
 * Renders the scoresheet report body by compiling and running one Razor template against a model
 * built from the shared game details. The header and footer overrides contribute no HTML, so the
 * whole page comes from that single template.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using PdfiumViewer;
using RazorEngine;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Scoresheet
{
    internal class ScoresheetReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// Used both to look up the template text and as the Razor cache key in RunCompile, so the
        /// two stay in step.
        /// </summary>
        private const string ScoresheetTemplateName = "Scoresheet.ScoresheetTemplate.cshtml";

        protected override ReportType ReportType => ReportType.ScoreSheet;

        public override string[] TemplatePaths => new[] { ScoresheetTemplateName };

        public ScoresheetReportGenerator(GameDetailsReadModelAggregator gameDetailsAggregator, ScoreReadModelAggregator scoreAggregator, IPrintManager printManager,
            IPdfGeneratorToolProvider pdfGeneratorToolProvider)
            : base(gameDetailsAggregator, scoreAggregator, printManager, pdfGeneratorToolProvider)
        {
        }

        /// <summary>
        /// An empty string means no separate header or footer markup is produced for the
        /// scoresheet.
        /// </summary>
        protected override string GenerateReportFooterHtml()
        {
            return string.Empty;
        }

        protected override string GenerateReportHeaderHtml()
        {
            return string.Empty;
        }

        protected override string GenerateReportBodyHtml()
        {
            var renderTemplate = GetReportTemplate(ScoresheetTemplateName);

            // Right-to-left layout is fixed off here, unlike the shot reports, which ask
            // IsRtlLanguage. Player names follow the inherited NamesFormat.
            var model = new ScoresheetModel(GameDetails) { IsRtl = false, NamesFormat = NamesFormat };

            // Passing null as the model type lets RazorEngine take the type from the model
            // instance.
            return Engine.Razor.RunCompile(renderTemplate, ScoresheetTemplateName, null, model);
        }
    }
}
