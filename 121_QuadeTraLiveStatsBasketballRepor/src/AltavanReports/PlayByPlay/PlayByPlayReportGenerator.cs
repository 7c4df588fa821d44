/*
 * Renders the play-by-play report body with RazorLight. Filter decides both which actions are
 * fetched and the report type: a scoring-only filter gives PlayByPlayScoring, and any other filter
 * gives AltavanPlayByPlay. The body fetches the play-by-play for the context's fixture and time
 * range. It then adds the team codes from the header data, the text direction and the names
 * format.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using RazorLight;
using Model = QuadeTra.LiveStats.Basketball.PlayByPlay.Model;
using DataContracts = QuadeTra.LiveStats.Basketball.DataContracts;
using Rulesets = QuadeTra.LiveStats.Basketball.Rulesets;
using Reporting = QuadeTra.LiveStats.Reporting;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.PlayByPlay
{
    internal class PlayByPlayReportGenerator : AltavanReportGeneratorBase
    {
        private const string PlayByPlayTemplateName = "AltavanReports.PlayByPlay.PlayByPlayTemplate.cshtml";
        private readonly PlayByPlayService _playByPlayAggregator;

        protected override DataContracts.Printing.ReportType ReportType => Filter.OnlyScoringActions ? DataContracts.Printing.ReportType.PlayByPlayScoring : DataContracts.Printing.ReportType.AltavanPlayByPlay;
        public override string[] TemplatePaths { get => new[] { PlayByPlayTemplateName }; }
        /// <summary>
        /// Starts as the result of Full(), so ReportType can be read before a caller sets a filter.
        /// </summary>
        public Model.PlayByPlayFilterModel Filter { get; set; } = Model.PlayByPlayFilterModel.Full();

        public PlayByPlayReportGenerator(IGameAggregator gameAggregator,
            ScoreService scoreService,
            PlayByPlayService playByPlayAggregator,
            Rulesets.Services.IGameRulesetProvider gameRulesetProvider,
            DataContracts.Printing.IPrintSettingsProvider printSettingsProvider,
            Reporting.IReportPdfGenerator reportPdfGenerator,
            IRazorLightEngine razorLightEngine) : base(gameAggregator, scoreService, gameRulesetProvider, printSettingsProvider, reportPdfGenerator, razorLightEngine)
        {
            _playByPlayAggregator = playByPlayAggregator;
        }

        protected override string GenerateReportBodyHtml()
        {
            // The same filter drives this fetch and ReportType, so the rows and the report type
            // come from one setting.
            Model.PlayByPlay playByPlay = _playByPlayAggregator.GetPlayByPlay(Context.FixtureId, Filter, Context.TimeRange, false);
            var data = new PlayByPlayModel(
                team1Code: ReportHeaderData.Team1Code,
                team2Code: ReportHeaderData.Team2Code,
                data: playByPlay)
            { IsRtl = IsRtlLanguage(), NamesFormat = Context.NamesFormat };

            return RazorLightEngine.CompileRenderAsync(PlayByPlayTemplateName, data).GetAwaiter().GetResult();
        }
    }
}
