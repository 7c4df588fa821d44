/*
 * Supplies the full path of the HTML-to-PDF executable, which ReportPdfGenerator splits into a
 * folder and a file name.
 */
namespace QuadeTra.LiveStats.Reporting
{
    public interface IPdfGeneratorToolProvider
    {
        string GetPdfGeneratorToolPath();
    }
}
