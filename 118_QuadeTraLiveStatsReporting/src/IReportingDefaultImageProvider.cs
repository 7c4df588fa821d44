/*
 * Gives the logos placed in report headers and footers as ImageInfo values;
 * ReportingDefaultImageProvider returns null for an image file that does not exist.
 */
namespace QuadeTra.LiveStats.Reporting
{
    public interface IReportingDefaultImageProvider
    {
        ImageInfo GetHeaderLogo();
        ImageInfo GetFooterLogo();
    }
}
