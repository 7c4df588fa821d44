/*
 * Builds a PDF report for one fixture. GenerateReport renders header HTML, then footer HTML, then
 * the subclass's body HTML, and passes all three to the PDF generator as A4 portrait. Header and
 * footer come from fixed Razor templates, filled with models built from the fixture's shared value
 * and the images in the report settings. Subclasses supply the name, type and body, and may
 * override the header or footer steps. Any failure is logged with the report type and rethrown.
 */
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Reporting.ReportFooter;
using QuadeTra.eScoresheet.Volleyball.Reporting.ReportHeader;
using QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Extensions.Logging;
using RazorLight;
using DateTime = System.DateTime;

namespace QuadeTra.eScoresheet.Volleyball.Reporting;

public abstract class ReportGeneratorBase
{
    /// <summary>
    /// Template keys passed to CompileRenderAsync; the engine must be able to find templates under
    /// these names.
    /// </summary>
    protected const string ReportHeaderTemplateName = "ReportHeader.ReportHeaderTemplate.cshtml";
    protected const string ReportFooterTemplateName = "ReportFooter.ReportFooterTemplate.cshtml";
    protected readonly ILogger Logger;

    private readonly IReportPdfGenerator _reportPdfGenerator;

    /// <summary>
    /// Used both as the name in the returned ReportBytes and as the report title in the header
    /// model.
    /// </summary>
    protected abstract string ReportName { get; }

    protected abstract ReportType ReportType { get; }

    /// <summary>
    /// Produces the main page HTML and runs only after the header and footer have been rendered.
    /// </summary>
    protected abstract Task<string> GenerateReportBodyHtml(string fixtureId);

    protected ISharedActionAggregator ActionAggregator { get; }

    protected IRazorLightEngine RazorLightEngine { get; }

    protected ReportGeneratorBase(
        ILogger logger,
        ISharedActionAggregator actionAggregator,
        IReportPdfGenerator reportPdfGenerator,
        IRazorLightEngine razorLightEngine)
    {
        Logger = logger;
        _reportPdfGenerator = reportPdfGenerator;
        RazorLightEngine = razorLightEngine;
        ActionAggregator = actionAggregator;
    }

    /// <summary>
    /// Generates the report for the given fixture from its header, footer and body.
    /// </summary>
    /// <param name="reportSettings">Report settings</param>
    /// <returns>Report name and file content.</returns>
    public async Task<ReportBytes> GenerateReport(string fixtureId, ReportSettings reportSettings)
    {
        try
        {
            var headerHtml = await GenerateReportHeaderHtml(fixtureId, reportSettings);
            var footerHtml = await GenerateReportFooterHtml(fixtureId, reportSettings);

            var reportHtml = await GenerateReportBodyHtml(fixtureId);

            var reportBytes = _reportPdfGenerator.GeneratePdfReport(
                headerHtml,
                footerHtml,
                reportHtml,
                PageOrientation.Portrait,
                PaperKind.A4);

            return new ReportBytes(ReportName, reportBytes);
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Error generating report: {0}", ReportType);
            // A bare throw keeps the original exception and stack trace after logging.
            throw;
        }
    }

    protected virtual Task<string> GenerateReportHeaderHtml(string fixtureId, ReportSettings reportSettings)
    {
        var value = ActionAggregator.GetSharedValue(fixtureId);
        // The generation date is local time at the moment the header is built, and the game
        // details come from the fixture's setup in the aggregated shared value.
        var headerModel = new ReportHeaderModel
        {
            ReportType = ReportType,
            ReportTypeName = ReportName,
            ReportGenerationDate = DateTime.Now,
            GameDetails = value.Setup.GameDetails,
            ImageBase64 = reportSettings.ReportsHeader,
        };

        // The render task is returned without awaiting it here, so template errors surface inside
        // GenerateReport's try block, where they are logged.
        return RazorLightEngine.CompileRenderAsync(
            ReportHeaderTemplateName, headerModel);
    }

    protected virtual Task<string> GenerateReportFooterHtml(string fixtureId, ReportSettings reportSettings)
    {
        var footerModel = new ReportFooterModel
        {
            ImageBase64 = reportSettings.ReportsFooter
        };

        return RazorLightEngine.CompileRenderAsync(
            ReportFooterTemplateName, footerModel);
    }
}
