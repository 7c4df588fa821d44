using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.Configurations
{
    /// <summary>
    /// The report header and footer images are the default report images of the reporting service.
    /// </summary>
    public class ReportImagesConfiguration : ReportImages
    {
        private readonly ImageInfo header;
        private readonly ImageInfo footer;

        public ReportImagesConfiguration(IReportingDefaultImageProvider imageProvider)
        {
            header = imageProvider.GetHeaderLogo();
            footer = imageProvider.GetFooterLogo();
        }

        public override string HeaderBase64 => header.Base64;

        public override string FooterBase64 => footer.Base64;

        public override string HeaderType => header.Format;

        public override string FooterType => footer.Format;
    }
}
