/*
 * Produces the line-up analysis and rotations summary reports, taking the header and footer from
 * the base class. Each body render builds a RotationsGeneratorHelper from the current context's
 * fixture, name format and language, plus the injected services and aggregators, and hands it
 * RotationsReportType. The same property also decides ReportType, so it has to be set before
 * generation for the body and the type to agree.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Extensions.Options;
using RazorLight;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.Rotations
{
    internal class RotationsReportGenerator : AltavanReportGeneratorBase
    {
        /// <summary>
        /// Not used here directly; both are passed to the helper on every body render.
        /// </summary>
        private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;
        private readonly BoxScoreService _boxScoreAggregator;

        public RotationsReportType RotationsReportType { get; set; }

        public RotationsReportGenerator(
            IGameAggregator gameAggregator,
            ScoreService scoreService,
            IGameRulesetProvider gameRulesetProvider,
            IPrintSettingsProvider printSettingsProvider,
            IReportPdfGenerator reportPdfGenerator,
            IRazorLightEngine razorLightEngine,
            PlayersOnCourtReadModelAggregator playersOnCourtAggregator,
            BoxScoreService boxScoreAggregator) : base(
            gameAggregator, 
            scoreService, 
            gameRulesetProvider, 
            printSettingsProvider,
            reportPdfGenerator,
            razorLightEngine)
        {
            _playersOnCourtAggregator = playersOnCourtAggregator;
            _boxScoreAggregator = boxScoreAggregator;
        }
        protected override string GenerateReportBodyHtml()
        {
            // Built anew for each render so it sees the current Context values.
            var rotationsGeneratorHelper = new RotationsGeneratorHelper(
                Context.FixtureId,
                ScoreService, 
                _playersOnCourtAggregator,
                _boxScoreAggregator,
                GameAggregator, 
                RazorLightEngine, 
                Context.NamesFormat,
                IsRtlLanguage());
            var reportBody = rotationsGeneratorHelper.GenerateAltavanReportBodyHtml(RotationsReportType);

            return reportBody;
        }

        /// <summary>
        /// LineUp maps to line-up analysis; any other value maps to the rotations summary.
        /// </summary>
        protected override ReportType ReportType => RotationsReportType == RotationsReportType.LineUp
            ? ReportType.AltavanLineUpAnalysis : ReportType.AltavanRotationsSummary;

        /// <summary>
        /// The template list comes from the helper rather than from this class.
        /// </summary>
        public override string[] TemplatePaths => RotationsGeneratorHelper.GetAltavanTemplatePaths;
    }
}
