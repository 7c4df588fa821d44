/*
 * Keeps report settings per fixture and report type; Store takes the settings as a string, and
 * Delete takes only a fixture id.
 */
namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings
{
    public interface IReportSettingsRepository
    {
        ReportSettings Get(string fixtureId, string reportType);
        void Store(string fixtureId, string reportType, string settings);
        void Delete(string fixtureId);
    }
}
