/*
 * Renders the body of a play-by-play report as HTML with a Razor template. The data comes from the
 * play-by-play aggregator, filtered by the fixture, the time range and the scoring flag. Team
 * codes come from the report header data. IsScoringPlayByPlay must be set before generation,
 * because it picks both the report type and the data that is loaded.
 */
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using RazorEngine;
using RazorEngine.Templating;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayByPlay
{
    internal class PlayByPlayReportGenerator : ReportGeneratorBase
    {
        private readonly PlayByPlayReadModelAggregator playByPlayAggregator;
        private const string PlayByPlayTemplateName = "PlayByPlay.PlayByPlayTemplate.cshtml";

        public bool IsScoringPlayByPlay { get; set; }

        /// <summary>
        /// The same generator serves two report types, and this flag decides which one the base
        /// class sees.
        /// </summary>
        protected override ReportType ReportType => IsScoringPlayByPlay ? ReportType.PlayByPlayScoring : ReportType.PlayByPlay;

        public override string[] TemplatePaths => new[] { PlayByPlayTemplateName };

        public PlayByPlayReportGenerator(
            GameDetailsReadModelAggregator gameDetailsAggregator,
            ScoreReadModelAggregator scoreAggregator,
            PlayByPlayReadModelAggregator playByPlayAggregator,
            IPrintManager printManager,
            IPdfGeneratorToolProvider pdfGeneratorToolProvider) : base(gameDetailsAggregator, scoreAggregator, printManager, pdfGeneratorToolProvider)
        {
            this.playByPlayAggregator = playByPlayAggregator;
        }

        /// <summary>
        /// Relies on FixtureId, TimeRange, ReportHeaderData and NamesFormat being provided by the
        /// base class when the body is generated.
        /// </summary>
        protected override string GenerateReportBodyHtml()
        {
            var playByPlay = playByPlayAggregator.GetPlayByPlay(
                FixtureId,
                IsScoringPlayByPlay,
                TimeRange);
            var model = new PlayByPlayModel(
                ReportHeaderData.Team1Code,
                ReportHeaderData.Team2Code,
                playByPlay)
            {
                IsRtl = IsRtlLanguage(),
                NamesFormat = NamesFormat
            };
            var template = GetReportTemplate(PlayByPlayTemplateName);

            // RazorEngine compiles the template and caches it under the template name as key, and
            // a null model type lets it infer the type from the model instance.
            var html = Engine.Razor.RunCompile(template, PlayByPlayTemplateName, null, model);
            return html;
        }
    }
}
