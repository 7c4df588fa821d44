/*
 * Supplies this league's reporting defaults: the box score and quick-print report choices, plus
 * the header and footer images drawn from the project's image resources.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.Configurations
{
    public class AltavelDefaultReportingConfiguration : IDefaultReportingConfiguration
    {
        /// <summary>
        /// Maps the four image properties of ReportImages onto the embedded resource strings for
        /// the header and footer content and their types.
        /// </summary>
        private class AltavelReportImages : ReportImages
        {
            public override string HeaderBase64 => Properties.Images.ReportHeaderImage;

            public override string FooterBase64 => Properties.Images.ReportFooterImage;

            public override string HeaderType => Properties.Images.ReportHeaderType;

            public override string FooterType => Properties.Images.ReportFooterType;
        }

        public BoxScoreType DefaultBoxScoreReport
        {
            get
            {
                return BoxScoreType.All;
            }
        }

        public ReportType DefaultQuickPrintReport
        {
            get
            {
                return ReportType.Stats;
            }
        }

        /// <summary>
        /// A new AltavelReportImages is built on every read. The images themselves come from static
        /// resources, so callers get the same values each time.
        /// </summary>
        public ReportImages ReportImages => new AltavelReportImages();
    }
}
