/*
 * Supported paper sizes. The numbers equal the System.Drawing.Printing paper kind codes, and
 * PdfPrinter passes them as the raw paper size. ReportPdfGenerator maps each member to an NReco
 * page size and rejects any other value.
 */
namespace QuadeTra.LiveStats.Reporting
{
    public enum PaperKind
    {
        Letter = 1,
        A2 = 66,
        A3 = 8,
        A4 = 9,
        A5 = 11,
        A6 = 70
    }
}
