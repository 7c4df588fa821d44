/*
 * Supplies the default reporting choices: the full box score, the technical fouls report for quick
 * print, and the header and footer images used on printed reports.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.Properties;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.Configurations
{
    public class AltavanDefaultReportingConfiguration : IDefaultReportingConfiguration
    {
        public BoxScoreType DefaultBoxScoreReport => BoxScoreType.Full;
        public ReportType DefaultQuickPrintReport => ReportType.TechnicalFoulsReport;

        /// <summary>
        /// Creates a new AltavanReportImages each time the property is read. The image data comes
        /// from the Images resource class.
        /// </summary>
        public ReportImages ReportImages => new AltavanReportImages();

        /// <summary>
        /// Each override hands the base ReportImages a value from the Images resource class: the
        /// header and footer contents as base64 text, and their types as separate strings.
        /// </summary>
        private class AltavanReportImages : ReportImages
        {
            public override string HeaderBase64 => Images.ReportHeaderImage;
            public override string FooterBase64 => Images.ReportFooterImage;
            public override string HeaderType => Images.ReportHeaderType;
            public override string FooterType => Images.ReportFooterType;
        }
    }
}
