/*
 * Produces the shot chart and shot areas reports, with the header and footer from the base class.
 * Callers set the filter properties (player ids, two- and three-pointers, made and missed, court
 * type, team box scores) before generation. The body step hands them, together with the context
 * time range, to a ShotReportGeneratorHelper created for each render. ShotReportType picks both
 * the Razor template and the reported ReportType, so one setting keeps the two consistent.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Extensions.Options;
using RazorLight;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.ShotReports
{
    internal class ShotReportGenerator : AltavanReportGeneratorBase
    {
        private const string ShotChartTemplateName = "AltavanReports.ShotReports.ShotChartTemplate.cshtml";
        private const string ShotAreasTemplateName = "AltavanReports.ShotReports.ShotAreasTemplate.cshtml";

        /// <summary>
        /// ShotAreas maps to the areas report; any other value is treated as a chart.
        /// </summary>
        protected override ReportType ReportType => ShotReportType == ShotReportType.ShotAreas ? ReportType.ShotAreas : ReportType.ShotChart;

        /// <summary>
        /// Both templates are listed whatever the type, so either one can be rendered.
        /// </summary>
        public override string[] TemplatePaths => new[] { ShotChartTemplateName, ShotAreasTemplateName };

        public ShotReportType ShotReportType { get; set; }

        public CourtTypeDto CourtType { get; set; }

        /// <summary>
        /// Handed to the helper as is.
        /// </summary>
        public long[] Team1PlayerIds { get; set; }

        public long[] Team2PlayerIds { get; set; }

        public bool Show2Pointers { get; set; }

        public bool Show3Pointers { get; set; }

        public bool ShowMade { get; set; }

        public bool ShowMissed { get; set; }

        /// <summary>
        /// Handed to the helper along with the other filters.
        /// </summary>
        public TeamEntry Team1BoxScore { get; set; }
        public TeamEntry Team2BoxScore { get; set; }

        public ShotReportGenerator(
            IGameAggregator gameAggregator, 
            ScoreService scoreService, 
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

        }

        protected override string GenerateReportBodyHtml()
        {
            // Created for each render from the current fixture and language.
            var shotReportGeneratorHelper = new ShotReportGeneratorHelper(
                Context.FixtureId,
                GameAggregator,
                ScoreService,
                RazorLightEngine,
                IsRtlLanguage());

            // Same choice as ReportType: ShotAreas uses the areas template, and any other type
            // uses the chart template.
            var templateName = ShotReportType == ShotReportType.ShotAreas ? ShotAreasTemplateName : ShotChartTemplateName;
            var reportBody = shotReportGeneratorHelper.GenerateReportBodyHtml(ShotReportType, templateName, Context.TimeRange, Team1PlayerIds, Team2PlayerIds, 
                Show2Pointers, Show3Pointers, ShowMade, ShowMissed, CourtType, Team1BoxScore, Team2BoxScore);

            return reportBody;
        }
    }
}
