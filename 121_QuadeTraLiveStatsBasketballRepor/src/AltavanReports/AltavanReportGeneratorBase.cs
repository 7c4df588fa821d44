/*
 * Renders the header and footer shared by the reports that derive from this class, and builds the
 * header model they share. ConstructHeaderData fills ReportHeaderData from the aggregated game
 * details and the latest known game time. GenerateReportHeaderHtml and FormatReportName then read
 * that model, so ConstructHeaderData has to run first or they dereference a null ReportHeaderData.
 * Both render paths block synchronously on RazorLight's asynchronous compile-and-render call.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportFooter;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Extensions.Options;
using RazorLight;
using System;
using QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.ReportHeader;
using QuadeTra.LiveStats.Basketball.PlayByPlay;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports
{
    internal abstract class AltavanReportGeneratorBase : ReportGeneratorBase
    {
        protected const string ReportHeaderTemplateName = "AltavanReports.ReportHeader.ReportHeaderTemplate.cshtml";

        protected const string ReportFooterTemplateName = "AltavanReports.ReportFooter.ReportFooterTemplate.cshtml";


        /// <summary>
        /// Shared state between the header steps: it is assigned only by ConstructHeaderData, then
        /// given a logo and rendered by GenerateReportHeaderHtml, and read for the name by
        /// FormatReportName.
        /// </summary>
        protected ReportHeaderModel ReportHeaderData { get; set; }

        protected AltavanReportGeneratorBase(
            IGameAggregator gameAggregator,
            ScoreService scoreService,
            IGameRulesetProvider gameRulesetProvider,
            IPrintSettingsProvider printSettingsProvider,
            IReportPdfGenerator reportPdfGenerator,
            IRazorLightEngine razorLightEngine)
            : base(gameAggregator, scoreService, gameRulesetProvider, printSettingsProvider, reportPdfGenerator, razorLightEngine)
        {
        }
        protected override string GenerateReportHeaderHtml(ReportType reportType)
        {
            // The null-conditional chain leaves LogoImage null when the fixture has no print
            // settings or no header image, so the template gets no logo.
            ReportHeaderData.LogoImage = PrintSettingsProvider.GetPrintSettings(Context.FixtureId)?.ReportHeader?.Base64;

            // Result blocks until rendering ends and wraps a failure in an AggregateException,
            // whereas the footer's GetAwaiter().GetResult() rethrows the original exception.
            return RazorLightEngine.CompileRenderAsync(ReportHeaderTemplateName, ReportHeaderData).Result;
        }
        protected override string GenerateReportFooterHtml(ReportType reportType)
        {
            // A new footer model is built on each call. The logo height is fixed at 40px, and the
            // image falls back to null the same way the header logo does.
            var reportFooterData = new ReportFooterModel
            {
                QuadeTraLogoMaxHeightValue = "40px",
                ImageBase64 = PrintSettingsProvider.GetPrintSettings(Context.FixtureId)?.ReportFooter?.Base64,
            };

            var result = RazorLightEngine.CompileRenderAsync(ReportFooterTemplateName, reportFooterData).GetAwaiter().GetResult();

            return result;
        }
        protected override void ConstructHeaderData(
             string reportName,
             DateTime reportGenerationDate)
        {
            // The second argument marks the header as not a simple box score, and IsRtl is set
            // from the report language.
            ReportHeaderData = new ReportHeaderModel(GameAggregator.GetAggregatedValue(Context.FixtureId).ToGameDetailsModel(reportName, reportGenerationDate, Context.NamesFormat, Context.TimeRange), false) { IsRtl = IsRtlLanguage() };
            // Feeds the game-state label, which uses this time when the context time range has no
            // end.
            ReportHeaderData.SetLatestKnownGameTime(ScoreService.GetLatestKnownGameTime(Context.FixtureId));

            // A context time zone, when given, replaces the one derived from the game details'
            // offset.
            if (Context.TimeZone != null)
            {
                ReportHeaderData.TimeZone = Context.TimeZone;
            }
        }

        protected override string FormatReportName()
        {
            // Report type name, away team, "at", home team, then the local game date as a
            // two-digit day and full month name in the current culture.
            return $"{ReportHeaderData.ReportTypeName} {ReportHeaderData.AwayTeamName} at {ReportHeaderData.HomeTeamName} {ReportHeaderData.GameDate:dd MMMM}";
        }

        public override string[] DefaultTemplatePaths => new[] { ReportHeaderTemplateName, ReportFooterTemplateName };
    }
}
