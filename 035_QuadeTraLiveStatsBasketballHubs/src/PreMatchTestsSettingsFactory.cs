/*
 * Builds pre-match test settings from environment configuration and stored game setup. Most
 * switches are fixed on, while the in-venue feed, data-warehouse live stream and heartbeat tests
 * follow configuration flags. The heartbeat test gets the match's QuadeTra id as its fixture id,
 * plus a fixed sport id.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs
{
    #region Using Directives

    using QuadeTra.LiveStats.Configuration.Environments;

    using PreMatchTests;
    using LocalStorage.Models.V2;

    #endregion

    public static class PreMatchTestsSettingsFactory
    {
        #region Public Methods and Operators

        public static PreMatchTestsSettings New(
            EnvironmentConfiguration configuration,
            LocalStorage.Models.V2.GameSetup setupData)
        {
            const bool hubSchemaTestsEnabled = true;
            const bool inGameSchemaTestsEnabled = true;

            // Arguments are positional, so their order must match the PreMatchTestsSettings
            // constructor. A null setupData gives a null FixtureId, but MatchInformation is read
            // without a null check.
            return new PreMatchTestsSettings(
                hubSchemaTestsEnabled,
                inGameSchemaTestsEnabled,
                configuration.IsInVenueFeedEnabled,
                true,
                true,
                configuration.IsDataWareHouseLiveStreamEnabled,
                true,
                true,
                true,
                true,
                true,
                true,
                RemoteDataHeartbeatTestSettings: new RemoteDataHeartbeatTestSettings(RunRemoteDataHeartbeatTest: configuration.IsHeartbeatEnabled, FixtureId: setupData?.MatchInformation.Match?.Id.QuadeTraId?.ToString(), sportId: 4),
                DataPlatformTestSettings: null);
        }

        #endregion
    }
}
