/*
 * Prints a PDF by rasterizing its pages with PdfiumViewer and sending them through System.Drawing
 * printing. The bytes are loaded into a PdfDocument, and a PrintDocument is configured from
 * PrintSettings. A PrintPage handler then renders one page per callback. The page counter is a
 * local captured by that handler, so the document and the counter only serve during the
 * synchronous Print call.
 */
using System.Drawing;
using System.Drawing.Printing;
using PdfiumViewer;

namespace QuadeTra.LiveStats.Reporting;

public class PdfPrinter : IPdfPrinter
{
    public void PrintPdf(byte[] pdfBytes, PrintSettings printSettings)
    {
        // The stream and the document stay open until Print returns, because the handler renders
        // from the document while the job runs.
        using var stream = new MemoryStream(pdfBytes);
        using var pdf = PdfDocument.Load(stream);
        // Zero-based index of the next page to print, shared with the PrintPage handler.
        var currentPage = 0;

        // RawKind receives the PaperKind number directly, so A4 goes as 9 and Letter as 1.
        // Two-sided jobs use Duplex.Vertical and one-sided jobs use Simplex. The copy count is
        // narrowed to short.
        var printDocument = new PrintDocument
        {
            DefaultPageSettings = new PageSettings
            {
                Landscape = printSettings.Landscape,
                PaperSize = new PaperSize
                {
                    RawKind = (int) printSettings.Kind
                }
            },
            PrinterSettings =
            {
                PrinterName = printSettings.PrinterName,
                Copies = (short) printSettings.NumberOfCopies,
                Duplex = printSettings.TwoSided ? Duplex.Vertical : Duplex.Simplex
            }
        };

        // Called after the initializer because it changes the DefaultPageSettings built there.
        // Without a ResolutionDpi, the printer's default resolution stays.
        SetResolution(printDocument, printSettings);
        printDocument.PrintPage += (_, ev) =>
        {
            // Each callback renders the current page as a 300 by 300 dpi bitmap and draws it at
            // the top-left corner of the page graphics.
            using var printedPage = pdf.Render(currentPage, 300, 300, PdfRenderFlags.ForPrinting | PdfRenderFlags.CorrectFromDpi);
            ev.Graphics.DrawImage(printedPage, new Point(0, 0));
            // The flag is computed before the increment. With three pages, the callbacks for
            // indexes 0 and 1 report more pages, and the callback for index 2 ends the job.
            ev.HasMorePages = currentPage < pdf.PageCount - 1;
            currentPage++;
        };
        printDocument.Print();
    }

    /// <summary>
    /// Sets a custom resolution with the same value on both axes, so 600 gives 600 by 600. A null
    /// ResolutionDpi leaves the page settings untouched.
    /// </summary>
    private static void SetResolution(PrintDocument printDocument, PrintSettings settings)
    {
        if (settings.ResolutionDpi is { } resolution)
        {
            printDocument.DefaultPageSettings.PrinterResolution = new PrinterResolution
            {
                Kind = PrinterResolutionKind.Custom,
                X = resolution,
                Y = resolution
            };
        }
    }
}
