/*
 * Declares a contract whose implementers return the PDF generator tool's path as a string.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    public interface IPdfGeneratorToolProvider
    {
        string GetPdfGeneratorToolPath();
    }
}
