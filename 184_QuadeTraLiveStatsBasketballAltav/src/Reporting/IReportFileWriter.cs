/*
 * Contract for writing PDF report bytes under a report name, returning a string.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    public interface IReportFileWriter
    {
        string WriteToFile(byte[] pdfBytes, string reportName);
    }
}
