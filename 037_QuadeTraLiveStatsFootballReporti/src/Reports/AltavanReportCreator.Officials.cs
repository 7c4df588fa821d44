using OfficialType = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    public sealed partial class AltavanReportCreator
    {
        /// <summary>
        /// The official types the reports list: every type, each shown when the fixture has one.
        /// </summary>
        private static OfficialType[] GetAvailableOfficials() => Enum.GetValues<OfficialType>();
    }
}
