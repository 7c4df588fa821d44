/*
 * Turns header, footer and body HTML into PDF bytes. The short overload means portrait A4 with
 * default margins, and the long one lets the caller choose orientation, paper and optional
 * margins.
 */
namespace QuadeTra.LiveStats.Reporting
{
    public interface IReportPdfGenerator
    {
        byte[] GeneratePdfReport(string headerHtml, string footerHtml, string bodyHtml);
        byte[] GeneratePdfReport(string headerHtml, string footerHtml, string bodyHtml, PageOrientation pageOrientation, PaperKind paperKind, PageMargins pageMargins = null);
    }
}
