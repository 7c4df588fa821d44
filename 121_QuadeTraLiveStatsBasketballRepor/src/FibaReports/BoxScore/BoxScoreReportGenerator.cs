/*
 * Builds the HTML body of a box score report for one fixture. Setting BoxScoreType drives the rest
 * of the class: it toggles the header flags and picks the page orientation and report type. It
 * then decides whether per-period data is fetched and which of four Razor templates renders the
 * model. GenerateReportBodyHtml reads game setup, scoring statistics and box score data for the
 * context's fixture and time range, wraps them in a BoxScoreReportModel, then renders that model
 * synchronously.
 */
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.ReportingService.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;
using QuadeTra.LiveStats.Core;
using RazorLight;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.BoxScore
{
    internal sealed class BoxScoreReportGenerator : FibaReportGeneratorBase
    {
        private const string StandardBoxScoreTemplatePath = "FibaReports.BoxScore.StandardBoxScoreTemplate.cshtml";
        private const string AdvancedBoxScoreTemplatePath = "FibaReports.BoxScore.AdvancedBoxScoreTemplate.cshtml";
        private const string FibaBoxScoreTemplatePath = "FibaReports.BoxScore.FibaStandardBoxScoreTemplate.cshtml";

        private const string AdvancedSinglePageBoxScoreTemplatePath =
            "FibaReports.BoxScore.AdvancedSinglePageBoxScoreTemplate.cshtml";

        /// <summary>
        /// Source of the box score totals and, for the advanced layouts, of the per-period box
        /// scores as well.
        /// </summary>
        private readonly BoxScoreService _boxScoreAggregator;

        private BoxScoreType _boxScoreType;

        public bool ShowEfficiency { get; set; }

        public bool ShowTwoPointsStatistics { get; set; }

        public BoxScoreType BoxScoreType
        {
            // The getter is private, so outside callers can only assign the type; its effects are
            // read through the derived members below.
            private get => _boxScoreType;
            set
            {
                _boxScoreType = value;
                // Both header flags are recomputed on every assignment, so they follow the last
                // type set: commissioner and technical delegate show for Standard and Advanced,
                // the game id only for Standard.
                ShowCommissionerAndTechnicalDelegate = BoxScoreType.In(BoxScoreType.Standard, BoxScoreType.Advanced);
                ShowGameId = BoxScoreType == BoxScoreType.Standard;
            }
        }

        /// <summary>
        /// The cast keeps the underlying number, so each BoxScoreType maps to the ReportType with
        /// the same numeric value.
        /// </summary>
        protected override ReportType ReportType => (ReportType)BoxScoreType;

        /// <summary>
        /// Returns all four template constants whatever the current type is.
        /// </summary>
        public override string[] TemplatePaths => new[]
        {
            StandardBoxScoreTemplatePath,
            AdvancedBoxScoreTemplatePath,
            FibaBoxScoreTemplatePath,
            AdvancedSinglePageBoxScoreTemplatePath
        };

        /// <summary>
        /// Advanced and AdvancedSinglePageBoxScore are not portrait; Standard, Fiba and any other
        /// value are.
        /// </summary>
        public override bool ReportPageOrientationPortrait => BoxScoreType.NotIn(
            BoxScoreType.Advanced, 
            BoxScoreType.AdvancedSinglePageBoxScore);

        public BoxScoreReportGenerator(
            IGameAggregator gameAggregator,
            ScoreService scoreService,
            BoxScoreService boxScoreAggregator,
            IGameRulesetProvider gameRulesetProvider,
            IPrintSettingsProvider printSettingsProvider,
            IReportPdfGenerator reportPdfGenerator,
            IRazorLightEngine razorLightEngine)
            : base(
                gameAggregator,
                scoreService,
                gameRulesetProvider,
                printSettingsProvider,
                reportPdfGenerator,
                razorLightEngine)
        {
            _boxScoreAggregator = boxScoreAggregator;
        }

        protected override string GenerateReportBodyHtml()
        {
            var gameValue = GameAggregator.GetAggregatedValue(Context.FixtureId);
            // Both teams get international names only when the context's format is International;
            // any other format yields local names.
            var teamOneDetails = new TeamDetailsModel(gameValue.GameSetup.TeamOne.Details, gameValue.GameSetup.TeamOne.Members, Context.NamesFormat == NamesFormat.International);
            var teamTwoDetails = new TeamDetailsModel(gameValue.GameSetup.TeamTwo.Details, gameValue.GameSetup.TeamTwo.Members, Context.NamesFormat == NamesFormat.International);
            var scoringStats = ScoreService.GetScoringStatistics(Context.FixtureId, Context.TimeRange);

            var gameType = gameValue.GameSetup.GameInfo.GameType;

            BoxScoreReportModel boxScoreReportModel;
            // Only the advanced layouts need per-period box scores, so only they call the method
            // that returns totals plus a per-period breakdown.
            if (BoxScoreType.In(BoxScoreType.Advanced, BoxScoreType.AdvancedSinglePageBoxScore))
            {
                var allData =
                    _boxScoreAggregator.GetBoxScoreWithPeriodBoxScores(Context.FixtureId, Context.TimeRange, true);
                boxScoreReportModel = new BoxScoreReportModel(allData.Total, allData.PeriodBoxScores, scoringStats,
                    teamOneDetails, teamTwoDetails, ShowEfficiency, Context.NamesFormat, gameType);
            }
            else
            {
                var boxScore = _boxScoreAggregator.GetBoxScore(Context.FixtureId, Context.TimeRange);
                // Passing null for the periods works because the model replaces it with an empty
                // dictionary, so its period-based lists just come out empty.
                boxScoreReportModel = new BoxScoreReportModel(boxScore, null, scoringStats,
                    teamOneDetails, teamTwoDetails, ShowEfficiency, Context.NamesFormat, gameType);
            }

            // These are not constructor parameters, so they are set after construction;
            // IncludeTwoPointers copies the generator's ShowTwoPointsStatistics.
            boxScoreReportModel.IsRtl = IsRtlLanguage();
            boxScoreReportModel.IncludeTwoPointers = ShowTwoPointsStatistics;

            var templatePath = GetBoxScoreTemplatePath(BoxScoreType);
            // Blocks on the async Razor render because this override has to return the HTML string
            // synchronously.
            return RazorLightEngine.CompileRenderAsync(templatePath, boxScoreReportModel).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Any value not listed here falls back to the standard template.
        /// </summary>
        private static string GetBoxScoreTemplatePath(BoxScoreType type)
        {
            return type switch
            {
                BoxScoreType.Standard => StandardBoxScoreTemplatePath,
                BoxScoreType.Fiba => FibaBoxScoreTemplatePath,
                BoxScoreType.Advanced => AdvancedBoxScoreTemplatePath,
                BoxScoreType.AdvancedSinglePageBoxScore => AdvancedSinglePageBoxScoreTemplatePath,
                _ => StandardBoxScoreTemplatePath
            };
        }
    }
}
