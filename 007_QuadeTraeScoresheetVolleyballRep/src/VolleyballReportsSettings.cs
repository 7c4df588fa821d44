/*
 * Volleyball variant of the shared reports settings. The full constructor forwards its five values
 * and passes null as the base constructor's sixth argument.
 */
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
namespace QuadeTra.eScoresheet.Volleyball.Reporting
{
    public class VolleyballReportsSettings : ReportsSettings
    {
        public VolleyballReportsSettings(string fixtureId, ImageInfo reportsHeader, ImageInfo reportsFooter,
            PrintSettings defaultPrintSettings, QuickPrintSettings quickPrintSettings) 
            : base(fixtureId, reportsHeader, reportsFooter, defaultPrintSettings, quickPrintSettings, null){}

        public VolleyballReportsSettings(){}
    }
}
