/*
 * Produces the FIBA player plus/minus report body. This generator only wires its services and
 * context values into PlayerPlusMinusGeneratorHelper. The helper gathers the data and renders it,
 * and it also supplies the template paths.
 */
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayerPlusMinus;
using RazorLight;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayerPlusMinus
{
    internal class PlayerPlusMinusReportGenerator : FibaReportGeneratorBase
    {
        private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;
        private readonly BoxScoreService _boxScoreAggregator;

        protected override ReportType ReportType => ReportType.PlayerPlusMinus;

        /// <summary>
        /// The template paths come from the shared helper, so this generator and the helper always
        /// list the same templates.
        /// </summary>
        public override string[] TemplatePaths => PlayerPlusMinusGeneratorHelper.GetTemplatePaths;

        public PlayerPlusMinusReportGenerator(
            IGameAggregator gameAggregator, 
            ScoreService scoreService, 
            PlayersOnCourtReadModelAggregator playersOnCourtAggregator,
            BoxScoreService boxScoreAggregator,
            IGameRulesetProvider gameRulesetProvider,
            IPrintSettingsProvider printSettingsProvider,
            IReportPdfGenerator reportPdfGenerator, 
            IRazorLightEngine razorLightEngine) : base(gameAggregator, scoreService, gameRulesetProvider, printSettingsProvider, reportPdfGenerator, razorLightEngine)
        {
            _playersOnCourtAggregator = playersOnCourtAggregator;
            _boxScoreAggregator = boxScoreAggregator;
        }

        protected override string GenerateReportBodyHtml()
        {
            // A new helper is built on every call, so it picks up the current Context fixture,
            // names format and right-to-left setting. The time range is passed separately in the
            // next call.
            var generatorHelper = new PlayerPlusMinusGeneratorHelper(
                Context.FixtureId, 
                ScoreService,
                _playersOnCourtAggregator,
                _boxScoreAggregator, 
                GameAggregator, 
                RazorLightEngine, 
                Context.NamesFormat, 
                IsRtlLanguage());

            return generatorHelper.GenerateReportBodyHtml(Context.TimeRange);
        }
    }
}
