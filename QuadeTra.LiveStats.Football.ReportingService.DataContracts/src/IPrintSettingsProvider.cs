namespace QuadeTra.LiveStats.Football.ReportingService.DataContracts
{
    /// <summary>
    /// Reads a fixture's print and report settings.
    /// </summary>
    public interface IPrintSettingsProvider
    {
        FixturePrintAndReportSettings GetPrintSettings(string fixtureId);
    }
}
