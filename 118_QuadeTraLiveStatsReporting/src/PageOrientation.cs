/*
 * Page orientation for PDF generation; ReportPdfGenerator maps Portrait to NReco portrait and
 * every other value to landscape.
 */
namespace QuadeTra.LiveStats.Reporting
{
    public enum PageOrientation
    {
        Portrait = 0,
        Landscape = 1,
    }
}
