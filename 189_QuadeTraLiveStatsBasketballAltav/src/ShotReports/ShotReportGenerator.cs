/*
 * Builds either a shot chart or a shot-areas report body. It reads the fixture's license options
 * and queries the shots filtered by time range, per-team player ids, made/missed and 2/3-pointer
 * flags. It then renders the matching Razor template with a model whose generic argument selects
 * the team view. The public filter properties are read directly during body generation, so they
 * must be set before the report is generated.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using PdfiumViewer;
using RazorEngine;
using ReportType = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.ReportType;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ShotReports
{
    internal class ShotReportGenerator : ReportGeneratorBase
    {
        private const string ShotChartTemplateName = "ShotReports.ShotChartTemplate.cshtml";
        private const string ShotAreasTemplateName = "ShotReports.ShotAreasTemplate.cshtml";

        protected override ReportType ReportType
        {
            get
            {
                // Area totals map to ShotAreas. Any kind not listed falls back to
                // ShotChart, although body generation rejects such kinds.
                switch (ShotReportType)
                {
                    case ShotReportType.ShotAreas:
                        return ReportType.ShotAreas;

                    case ShotReportType.ShotChart:
                        return ReportType.ShotChart;
                }

                return ReportType.ShotChart;
            }
        }

        public override string[] TemplatePaths => new[] {ShotChartTemplateName, ShotAreasTemplateName};

        public ShotReportType ShotReportType { get; set; }

        /// <summary>
        /// Player id arrays for each team go unchanged both to the shot query and to the model. How
        /// a null array is handled rests with those callees.
        /// </summary>
        public int[] Team1PlayerIds { get; set; }

        public int[] Team2PlayerIds { get; set; }

        /// <summary>
        /// These four flags filter the shot query and are also handed to the model, so the model
        /// sees the same selection that produced the shots.
        /// </summary>
        public bool Show2Pointers { get; set; }

        public bool Show3Pointers { get; set; }

        public bool ShowMade { get; set; }

        public bool ShowMissed { get; set; }

        public ShotReportGenerator(GameDetailsReadModelAggregator gameDetailsAggregator, ScoreReadModelAggregator scoreAggregator, IPrintManager printManager,
            IPdfGeneratorToolProvider pdfGeneratorToolProvider)
            : base(gameDetailsAggregator, scoreAggregator, printManager, pdfGeneratorToolProvider)
        {
        }

        protected override string GenerateReportBodyHtml()
        {
            // Only the international name display flag is taken from the license options, and both
            // models receive it.
            var licenseOptions = GameDetailsAggregator.GetLicenseOptions(FixtureId);
            // Shots are fetched once before branching, so both report kinds share identical
            // filtering. An unsupported kind still runs this query before the exception below.
            var shots = ScoreAggregator.GetShots(FixtureId, TimeRange, Team1PlayerIds, Team2PlayerIds, ShowMade, ShowMissed, Show2Pointers, Show3Pointers);

            if (ShotReportType == ShotReportType.ShotChart)
            {
                // Apart from the generic team model type, this construction matches the shot-areas
                // branch argument for argument.
                var model = new ShotReportModel<ShotChartTeamModel>(GameDetails.Team1, GameDetails.Team2, shots,
                    Team1PlayerIds, Team2PlayerIds, Show2Pointers, Show3Pointers, ShowMade, ShowMissed,
                    licenseOptions.NameDisplayInternationalFormat) {IsRtl = IsRtlLanguage()};

                var renderTemplate = GetReportTemplate(ShotChartTemplateName);

                // Each template is compiled and cached under its own name, so chart and area
                // renders keep separate cache entries.
                return Engine.Razor.RunCompile(renderTemplate, ShotChartTemplateName, null, model);
            }

            if (ShotReportType == ShotReportType.ShotAreas)
            {
                var model = new ShotReportModel<ShotAreaTeamModel>(GameDetails.Team1, GameDetails.Team2, shots,
                    Team1PlayerIds, Team2PlayerIds, Show2Pointers, Show3Pointers, ShowMade, ShowMissed,
                    licenseOptions.NameDisplayInternationalFormat) {IsRtl = IsRtlLanguage()};

                var renderTemplate = GetReportTemplate(ShotAreasTemplateName);

                return Engine.Razor.RunCompile(renderTemplate, ShotAreasTemplateName, null, model);
            }

            // An enum value outside the two handled kinds, such as one cast from an integer, stops
            // generation with NotSupportedException.
            throw new NotSupportedException($"Shot report type {ShotReportType} is not supported");
        }
    }
}
