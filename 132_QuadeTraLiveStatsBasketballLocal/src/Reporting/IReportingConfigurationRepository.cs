/*
 * Declares reporting configuration storage as a string, keyed by both fixture id and report type.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Reporting
{
    public interface IReportingConfigurationRepository
    {
        string GetFixtureReportingSettings(string fixtureId, ReportType reportType);
        void StoreFixtureReportingSettings(string fixtureId, ReportType reportType, string config);
    }
}
