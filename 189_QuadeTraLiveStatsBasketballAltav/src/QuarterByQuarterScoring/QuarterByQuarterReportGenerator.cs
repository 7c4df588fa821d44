/*
 * Builds the HTML body of the quarter-by-quarter scoring report. It fetches per-quarter player
 * scorings for the fixture and time range, works out which periods to show, and combines both
 * teams and these into a model. It then renders that model through the Razor template named by the
 * constant. Fixture id, time range, game details and template lookup come from inherited members.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using QuadeTra.LiveStats.DataContracts;
using RazorEngine;
using RazorEngine.Templating;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.QuarterByQuarterScoring
{
    internal class QuarterByQuarterReportGenerator : ReportGeneratorBase
    {
        private const string QuarterByQuarterTemplateName = "QuarterByQuarterScoring.QuarterByQuarterTemplate.cshtml";

        protected override ReportType ReportType => ReportType.QuarterByQuarter;

        public override string[] TemplatePaths => new[] { QuarterByQuarterTemplateName };

        public QuarterByQuarterReportGenerator(
            GameDetailsReadModelAggregator gameDetailsAggregator,
            ScoreReadModelAggregator scoreAggregator,
            IPrintManager printManager,
            IPdfGeneratorToolProvider pdfGeneratorToolProvider)
            : base(gameDetailsAggregator, scoreAggregator, printManager, pdfGeneratorToolProvider)
        { }

        protected override string GenerateReportBodyHtml()
        {
            var quarterScorings = ScoreAggregator
                .GetQuarterByQuarterPlayerScorings(FixtureId, TimeRange);

            // The start period is taken from the time range when one is given. The end period
            // falls back to the last started period when the range has no end. The game's rule
            // count of periods is passed along with both.
            var periods = QuarterByQuarterModel.GeneratePeriodSequence(
                TimeRange?.From?.Period,
                TimeRange?.To?.Period ?? GameDetails.LastStartedPeriod,
                GameDetails.GameRules.NumberOfPeriods);

            var model = new QuarterByQuarterModel(
                GameDetails.Team1,
                GameDetails.Team2,
                quarterScorings,
                periods);
            model.IsRtl = IsRtlLanguage();
            model.NamesFormat = NamesFormat;

            string template = GetReportTemplate(QuarterByQuarterTemplateName);
            // The template name also serves as RazorEngine's cache key for the compiled template.
            // Passing null as the model type lets the engine take it from the model.
            return Engine.Razor.RunCompile(template, QuarterByQuarterTemplateName, null, model);
        }
    }
}
