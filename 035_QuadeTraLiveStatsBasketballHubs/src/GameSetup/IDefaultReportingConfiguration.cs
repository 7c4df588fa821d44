/*
 * Supplies the reporting defaults used in game setup: the box score layout, the quick-print report
 * type and the report images.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup
{
    public interface IDefaultReportingConfiguration
    {
        BoxScoreType DefaultBoxScoreReport { get; }
        ReportType DefaultQuickPrintReport { get; }
        ReportImages ReportImages { get; }
    }
}
