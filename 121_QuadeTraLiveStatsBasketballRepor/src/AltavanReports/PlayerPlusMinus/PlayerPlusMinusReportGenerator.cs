/*
 * Produces the player plus-minus report by handing all body work to the shared
 * PlayerPlusMinusGeneratorHelper. The generator only supplies the fixture, its services, the names
 * format and the text direction. It takes its template paths from the same helper, so the list
 * comes from the same place as the rendering code. ReportType is fixed to PlayerPlusMinus.
 */
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayerPlusMinus;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using RazorLight;
using DataContracts = QuadeTra.LiveStats.Basketball.DataContracts;
using Rulesets = QuadeTra.LiveStats.Basketball.Rulesets;
using Reporting = QuadeTra.LiveStats.Reporting;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.PlayerPlusMinus
{
    internal class PlayerPlusMinusReportGenerator : AltavanReportGeneratorBase
    {
        private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;
        private readonly BoxScoreService _boxScoreAggregator;

        protected override DataContracts.Printing.ReportType ReportType => DataContracts.Printing.ReportType.PlayerPlusMinus;
        public override string[] TemplatePaths => PlayerPlusMinusGeneratorHelper.GetTemplatePaths;

        public PlayerPlusMinusReportGenerator(IGameAggregator gameAggregator,
            ScoreService scoreService,
            PlayersOnCourtReadModelAggregator playersOnCourtAggregator,
            BoxScoreService boxScoreAggregator,
            Rulesets.Services.IGameRulesetProvider gameRulesetProvider,
            DataContracts.Printing.IPrintSettingsProvider printSettingsProvider,
            Reporting.IReportPdfGenerator reportPdfGenerator,
            IRazorLightEngine razorLightEngine) : base(gameAggregator, scoreService, gameRulesetProvider, printSettingsProvider, reportPdfGenerator, razorLightEngine)
        {
            _playersOnCourtAggregator = playersOnCourtAggregator;
            _boxScoreAggregator = boxScoreAggregator;
        }

        protected override string GenerateReportBodyHtml()
        {
            // A fresh helper is built on every call from the current context's fixture and names
            // format, so nothing is kept between reports.
            var helper = new PlayerPlusMinusGeneratorHelper(
                    Context.FixtureId,
                    ScoreService,
                    _playersOnCourtAggregator,
                    _boxScoreAggregator,
                    GameAggregator,
                    RazorLightEngine,
                    Context.NamesFormat,
                    IsRtlLanguage());
            // Only the time range is passed at render time; everything else the helper needs was
            // given to its constructor.
            return helper.GenerateReportBodyHtml(Context.TimeRange);
        }
    }
}
