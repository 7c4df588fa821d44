/*
 * Renders the quarter-by-quarter scoring report. It fetches per-player scorings for the time
 * range, the ruleset and the aggregated game. It then builds the ordered list of periods through
 * QuarterByQuarterModel.GeneratePeriodSequence. Finally it renders QuarterByQuarterModel with the
 * single template.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Reporting;
using RazorLight;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.QuarterByQuarterScoring
{
    internal class QuarterByQuarterReportGenerator : FibaReportGeneratorBase
    {
        private const string QuarterByQuarterTemplateName = "FibaReports.QuarterByQuarterScoring.QuarterByQuarterTemplate.cshtml";

        protected override ReportType ReportType => ReportType.QuarterByQuarter;

        public override string[] TemplatePaths => new [] { QuarterByQuarterTemplateName };

        public QuarterByQuarterReportGenerator(
            IGameAggregator gameAggregator,
            ScoreService scoreService,
            IGameRulesetProvider gameRulesetProvider,
            IPrintSettingsProvider printSettingsProvider,
            IReportPdfGenerator reportPdfGenerator,
            IRazorLightEngine razorLightEngine)
            : base(gameAggregator, scoreService, gameRulesetProvider, printSettingsProvider, reportPdfGenerator, razorLightEngine)
        {
        }

        protected override string GenerateReportBodyHtml()
        {
            var scorings = ScoreService.GetQuarterByQuarterPlayerScorings(Context.FixtureId, Context.TimeRange);
            var gameRules = GameRulesetProvider.GetGameRuleset(Context.FixtureId);
            var gameValue = GameAggregator.GetAggregatedValue(Context.FixtureId);
            // The start comes from the time range, and the end falls back to the game's last
            // started period. Either may still be null, and then GeneratePeriodSequence uses
            // regular period 1 for the start and the ruleset's period count for the end. For
            // example, with no time range, 4 regular periods and a game in OT2, the sequence is 1,
            // 2, 3, 4, OT1, OT2. A start period after the end period throws
            // InvalidOperationException.
            var startPeriod = Context.TimeRange?.From?.Period;
            var endPeriod = Context.TimeRange?.To?.Period ?? gameValue.GameState.LastStartedPeriod?.Period;
            var periods = QuarterByQuarterModel.GeneratePeriodSequence(startPeriod, endPeriod, gameRules.Game.NumberOfPeriods.Value);

            var reportModel = new QuarterByQuarterModel(
                gameValue.GameSetup.TeamOne.Details,
                gameValue.GameSetup.TeamTwo.Details,
                gameValue.GameSetup.TeamOne.Players,
                gameValue.GameSetup.TeamTwo.Players,
                scorings,
                periods)
            {
                IsRtl = IsRtlLanguage(), 
                NamesFormat = Context.NamesFormat
            };

            var html = RazorLightEngine.CompileRenderAsync(QuarterByQuarterTemplateName, reportModel).GetAwaiter().GetResult();
            return html;
        }
    }
}
