/*
 * Supplies the path of the tool used for PDF generation.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService
{
    public interface IPdfGeneratorToolProvider
    {
        string GetPdfGeneratorToolPath();
    }
}
