/*
 * Entry point for producing, saving and printing scoresheet reports. CreateScoresheetPdf fetches
 * the fixture's report settings from the print manager and hands them to a scoresheet generator
 * built once in the constructor. Saving and printing only pass byte arrays on to the file writer
 * and the print manager.
 */
using QuadeTra.eScoresheet.Volleyball.Reporting.Printing;
using QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Extensions.Logging;
using RazorLight;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Services;

public sealed class ReportService : IReportService
{
    private readonly IPrintManager _printingManager;

    private readonly IReportFileWriter _reportFileWriter;

    private readonly ScoresheetReportGenerator _scoresheetReportGenerator;

    public ReportService(
        ILogger<ReportService> logger,
        IReportFileWriter reportFileWriter,
        IPrintManager printingManager,
        ISharedActionAggregator sharedActionAggregator,
        IReportPdfGenerator reportPdfGenerator,
        IRazorLightEngine razorTemplateCompiler)
    {
        _reportFileWriter = reportFileWriter;
        _printingManager = printingManager;

        // The generator is created here instead of injected, receiving this service's typed logger
        // and the injected aggregator, PDF and Razor services.
        _scoresheetReportGenerator = new ScoresheetReportGenerator(logger, sharedActionAggregator, reportPdfGenerator, razorTemplateCompiler);
    }

    public Task<ReportBytes> CreateScoresheetPdf(string fixtureId)
    {
        var reportSettings = _printingManager.GetReportingSettings(fixtureId);

        return _scoresheetReportGenerator.GenerateReport(fixtureId, reportSettings);
    }

    public async Task<string> SaveReport(byte[] data, string name)
    {
        // Returns the file name that the writer reports back.
        var filename = await _reportFileWriter.WriteToFileAsync(data, name);

        return filename;
    }

    public void PrintReport(byte[] data, string printerName, int numberOfCopies, bool twoSided)
    {
        // Printer choice, copy count and two-sided printing are all left to the print manager.
        _printingManager.PrintPdf(data, printerName, numberOfCopies, twoSided);
    }
}
