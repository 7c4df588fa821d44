/*
 * Marks the header and footer images of FIBA default reports as PNG by overriding the media types
 * the base ReportImages class exposes.
 */
using QuadeTra.LiveStats.Basketball.Configuration.Reporting;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Fiba;

public partial class FibaDefaultReportingConfiguration : IDefaultReportingConfiguration
{
    private partial class FibaReportImages : ReportImages
    {
        public override string HeaderType => "image/png";

        public override string FooterType => "image/png";
    }
}
