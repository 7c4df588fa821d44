/*
 * Saves PDF bytes under a report name and returns the path actually written, which can differ from
 * the name when a file already exists.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Reporting
{
    public interface IReportFileWriter
    {
        string WriteToFile(byte[] pdfBytes, string reportName);
        Task<string> WriteToFileAsync(byte[] pdfBytes, string reportName);
    }
}
