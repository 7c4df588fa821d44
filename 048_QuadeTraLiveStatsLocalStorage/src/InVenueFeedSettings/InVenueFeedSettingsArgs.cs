/*
 * Event arguments that carry a fixture id together with that fixture's in-venue feed settings;
 * both are set once in the constructor and expose no setters afterwards.
 */
using InVenueFeedSettings = QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings.InVenueFeedSettings;

namespace QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;

public sealed class InVenueFeedSettingsArgs : EventArgs
{
    public InVenueFeedSettingsArgs(string fixtureId, InVenueFeedSettings inVenueFeedSettings)
    {
        FixtureId = fixtureId;
        this.InVenueFeedSettings = inVenueFeedSettings;
    }

    public string FixtureId { get; }

    public InVenueFeedSettings InVenueFeedSettings { get; }
}
