/*
 * Prints a PDF that is already generated and given as bytes, using the printer, copy count, duplex
 * and paper choices carried by PrintSettings.
 */
namespace QuadeTra.LiveStats.Reporting
{
    public interface IPdfPrinter
    {
        void PrintPdf(byte[] pdfBytes, PrintSettings printSettings);
    }
}
