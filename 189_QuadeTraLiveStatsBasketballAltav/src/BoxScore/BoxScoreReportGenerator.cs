/*
 * Builds the HTML body of a box score report. It reads game details and scoring statistics for the
 * current fixture and time range, and turns each team's details into a TeamDetailsModel. Depending
 * on BoxScoreType, it then fetches either an advanced box score with per-period breakdowns or a
 * plain one. The resulting BoxScoreReportModel is rendered through a Razor template chosen from
 * the same type. Page orientation and report type also derive from BoxScoreType, so it must be set
 * before a report is generated.
 */
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using RazorEngine;
using RazorEngine.Templating;
using PrintingContracts = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using Model = QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.BoxScore
{
    internal class BoxScoreReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// Supplies both the plain and the advanced box scores. The game details and score
        /// aggregators are held by the base class instead.
        /// </summary>
        private readonly BoxScoreReadModelAggregator boxScoreAggregator;
        private static readonly string StandardBoxScoreTemplatePath = "BoxScore.StandardBoxScoreTemplate.cshtml";
        private static readonly string AdvancedBoxScoreTemplatePath = "BoxScore.AdvancedBoxScoreTemplate.cshtml";
        private static readonly string AltavelBoxScoreTemplatePath = "BoxScore.AltavelStandardBoxScoreTemplate.cshtml";

        public bool ShowEfficiency { get; set; }
        public PrintingContracts.BoxScoreType BoxScoreType { get; set; }

        /// <summary>
        /// Converts by underlying enum value, so each BoxScoreType member needs a ReportType member
        /// with the same number.
        /// </summary>
        protected override PrintingContracts.ReportType ReportType => (PrintingContracts.ReportType)BoxScoreType;

        /// <summary>
        /// Lists all three templates whatever BoxScoreType is set, unlike GetBoxScoreTemplatePath,
        /// which picks just one.
        /// </summary>
        public override string[] TemplatePaths => new[] { StandardBoxScoreTemplatePath, AdvancedBoxScoreTemplatePath, AltavelBoxScoreTemplatePath };

        /// <summary>
        /// Only the Advanced type turns portrait off; Standard, Altavel and any other value stay
        /// portrait.
        /// </summary>
        protected override bool ReportPageOrientationPortrait => BoxScoreType != PrintingContracts.BoxScoreType.Advanced;

        public BoxScoreReportGenerator(
            GameDetailsReadModelAggregator gameDetailsAggregator,
            ScoreReadModelAggregator scoreAggregator,
            BoxScoreReadModelAggregator boxScoreAggregator,
            PrintingContracts.IPrintManager printManager,
            IPdfGeneratorToolProvider pdfGeneratorToolProvider) :
            base(gameDetailsAggregator, scoreAggregator, printManager, pdfGeneratorToolProvider)
        {
            this.boxScoreAggregator = boxScoreAggregator;
        }

        protected override string GenerateReportBodyHtml()
        {
            var gameDetails = GameDetailsAggregator.GetGameDetails(FixtureId);

            // Names are built in international form only when NamesFormat is International; every
            // other format passes false for both teams.
            var team1Details = new TeamDetailsModel(gameDetails.Team1.Details, gameDetails.Team1.Members, NamesFormat == PrintingContracts.NamesFormat.International);
            var team2Details = new TeamDetailsModel(gameDetails.Team2.Details, gameDetails.Team2.Members, NamesFormat == PrintingContracts.NamesFormat.International);

            var scoringStatistics = ScoreAggregator.GetScoringStatistics(FixtureId, TimeRange);
            BoxScoreReportModel model;

            if (BoxScoreType == PrintingContracts.BoxScoreType.Advanced)
            {
                // Only this path supplies per-period box scores. The plain path passes null, which
                // the model turns into an empty dictionary.
                var boxScore = boxScoreAggregator.GetAdvancedBoxScore(FixtureId, TimeRange, true);
                model = new BoxScoreReportModel(boxScore.Total, boxScore.PeriodBoxScores, scoringStatistics, team1Details, team2Details, ShowEfficiency, NamesFormat);
            }
            else
            {
                model = new BoxScoreReportModel(boxScoreAggregator.GetBoxScore(FixtureId, TimeRange), null, scoringStatistics, team1Details, team2Details, ShowEfficiency, NamesFormat);
            }

            // Set after construction because the model's constructor takes no text direction.
            model.IsRtl = IsRtlLanguage();

            var boxScoreTemplatePath = GetBoxScoreTemplatePath(BoxScoreType);
            var template = GetReportTemplate(boxScoreTemplatePath);
            // The template path doubles as RazorEngine's cache key, so later calls with the same
            // key reuse the compiled template.
            return Engine.Razor.RunCompile(template, boxScoreTemplatePath, null, model);
        }

        private string GetBoxScoreTemplatePath(PrintingContracts.BoxScoreType type)
        {
            switch (type)
            {
                case PrintingContracts.BoxScoreType.Standard:
                    return StandardBoxScoreTemplatePath;
                case PrintingContracts.BoxScoreType.Altavel:
                    return AltavelBoxScoreTemplatePath;
                case PrintingContracts.BoxScoreType.Advanced:
                    return AdvancedBoxScoreTemplatePath;
                // Unrecognised values fall back to the standard template, in line with the
                // portrait default for them.
                default:
                    return StandardBoxScoreTemplatePath;
            }
        }

    }
}
