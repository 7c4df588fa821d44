/*
 * Event arguments that carry a fixture id and its report settings; both are set in the constructor
 * and are read-only afterwards.
 */
namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings;

public sealed class ReportsSettingsArgs : EventArgs
{
    public ReportsSettingsArgs(string fixtureId, ReportsSettings reportsSettings)
    {
        FixtureId = fixtureId;
        ReportsSettings = reportsSettings;
    }

    public string FixtureId { get; }

    public ReportsSettings ReportsSettings { get; }
}
