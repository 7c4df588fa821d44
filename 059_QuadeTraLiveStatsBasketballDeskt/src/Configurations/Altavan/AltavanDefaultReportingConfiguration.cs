using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Altavan;

public sealed partial class AltavanDefaultReportingConfiguration : IDefaultReportingConfiguration
{
    /// <summary>
    /// ALTAVAN default box score layout omits play details.
    /// </summary>
    public BoxScoreType DefaultBoxScoreReport => BoxScoreType.NoPlays;

    public ReportType DefaultQuickPrintReport => ReportType.RegularBoxscoreLet;
    /// <summary>
    /// Each read builds a new AltavanReportImages instance, so callers never share one images object.
    /// </summary>
    public ReportImages ReportImages => new AltavanReportImages();
}
