/*
 * Supplies fixed reporting defaults through IDefaultReportingConfiguration: wide box scores, box
 * score quick printing and FibaReportImages.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Fiba
{
    public partial class FibaDefaultReportingConfiguration : IDefaultReportingConfiguration
    {
        public BoxScoreType DefaultBoxScoreReport => BoxScoreType.Wide;
        public ReportType DefaultQuickPrintReport => ReportType.BoxScore;

        /// <summary>
        /// Each read builds a new FibaReportImages instance, so callers never share one object.
        /// </summary>
        public ReportImages ReportImages => new FibaReportImages();
    }
}
