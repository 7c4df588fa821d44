/*
 * Sends PDF bytes to an injected PDF printer, building the print settings either from values the
 * caller passes or from default report settings. The defaults use the printers provider's default
 * printer, one copy, one-sided and no resolution, plus a header logo from the image provider.
 * Quick print copies those defaults and throws before printing if they give no printer name. The
 * fixture id is passed along but plays no part in the chosen settings. The three dependencies are
 * set once in the constructor, and there is no other state.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Printing;

public class PrintManager : IPrintManager
{
    private readonly IPdfPrinter _pdfPrinter;
    private readonly IPrintersProvider _printersProvider;
    private readonly IReportingDefaultImageProvider _reportDefaultImageProvider;

    public PrintManager(IPdfPrinter pdfPrinter, IPrintersProvider printersProvider, IReportingDefaultImageProvider reportDefaultImageProvider)
    {
        _pdfPrinter = pdfPrinter;
        _printersProvider = printersProvider;
        _reportDefaultImageProvider = reportDefaultImageProvider;
    }

    /// <summary>
    /// Gets the default reporting settings.
    /// </summary>
    /// <returns>Returns ReportSettings</returns>
    public ReportSettings GetReportingSettings(string fixtureId)
    {
        // The fixture id is ignored, and each call builds fresh defaults, so the default printer
        // is looked up again every time.
        return CreateDefaultReportingSettings();
    }

    public void QuickPrintPdf(string fixtureId, byte[] pdfBytes)
    {
        Guard.ArgumentNotNull(pdfBytes, nameof(pdfBytes));

        var printSettings = GetQuickPrintSettings(fixtureId);

        // A null, empty or whitespace default printer name stops the job with an ArgumentException
        // before anything reaches the printer.
        if (string.IsNullOrWhiteSpace(printSettings.PrinterName))
        {
            throw new ArgumentException("No printer selected for quick print.");
        }

        _pdfPrinter.PrintPdf(pdfBytes, printSettings);
    }

    public void PrintPdf(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided)
    {
        // The constructor already receives the printer, copies and sides, and the initializer sets
        // the same three values again; the resolution is passed as null.
        var printSetting = new PrintSettings(printerName, numberOfCopies, twoSided, null)
        {
            PrinterName = printerName,
            NumberOfCopies = numberOfCopies,
            TwoSided = twoSided
        };

        _pdfPrinter.PrintPdf(pdfBytes, printSetting);
    }

    private ReportSettings CreateDefaultReportingSettings()
    {
        // The footer is always an empty ImageInfo, and the header falls back to one when the
        // provider returns null, so neither image is null.
        return new ReportSettings
        {
            DefaultPrintSettings = new PrintSettings(_printersProvider.GetDefaultPrinter(), 1, false, null),
            ReportsFooter = new ImageInfo(string.Empty, string.Empty), // currently not supporting footer image
            ReportsHeader = _reportDefaultImageProvider.GetHeaderLogo() ?? new ImageInfo(string.Empty, string.Empty)
        };
    }

    private PrintSettings GetQuickPrintSettings(string fixtureId)
    {
        var reportSettings = GetReportingSettings(fixtureId);
        // The four default values are copied into a new PrintSettings, so the printer gets its own
        // instance rather than the one held inside ReportSettings.
        return new PrintSettings(reportSettings.DefaultPrintSettings.PrinterName, reportSettings.DefaultPrintSettings.NumberOfCopies, reportSettings.DefaultPrintSettings.TwoSided, reportSettings.DefaultPrintSettings.ResolutionDpi);
    }
}
