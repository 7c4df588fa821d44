/*
 * Builds, runs and cancels the pre-match system checks for a fixture by delegating to the
 * pre-match tests runner. GetSystemChecks assembles the test settings from the environment
 * configuration and the fixture's setup data. The run and cancel calls only forward the fixture
 * id, and the correlation id where one is given, to the runner.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.Extensions;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport;

public class SystemChecksHandler : ISystemChecksHandler
{
    private readonly IGlobalConfigurationManager _globalConfigurationManager;
    private readonly ISetupDataProvider _setupDataProvider;
    private readonly ILiveStatsEnvironment _liveStatsEnvironment;
    private readonly ILocalGameRepository _localGameRepository;
    private readonly IPreMatchTestsRunner _preMatchTestsRunner;
    private readonly ISystemInformationProvider _systemInformationProvider;

    public SystemChecksHandler(IPreMatchTestsRunner preMatchTestsRunner,
        ISystemInformationProvider systemInformationProvider, ILocalGameRepository localGameRepository,
        ILiveStatsEnvironment liveStatsEnvironment, IGlobalConfigurationManager globalConfigurationManager,
        ISetupDataProvider setupDataProvider)
    {
        _preMatchTestsRunner = preMatchTestsRunner;
        _systemInformationProvider = systemInformationProvider;
        _localGameRepository = localGameRepository;
        _liveStatsEnvironment = liveStatsEnvironment;
        _globalConfigurationManager = globalConfigurationManager;
        _setupDataProvider = setupDataProvider;
    }

    /// <summary>
    /// The settings are rebuilt on every call, including the setup-data lookup for the fixture. The
    /// sport id sent with the heartbeat test settings comes from that setup data.
    /// </summary>
    public Test[] GetSystemChecks(string fixtureId)
    {
        var setupData = _setupDataProvider.Get(fixtureId);

        // The heartbeat test receives the environment's heartbeat switch together with the fixture
        // id and the sport id.
        var remoteDataHeartbeatTestSettings = new RemoteDataHeartbeatTestSettings(
            _liveStatsEnvironment.Configuration.IsHeartbeatEnabled, fixtureId, setupData.GetSportId());

        // For eScoresheetLive we want to include all tests and if needed trim them down per app offering
        var defaultPreMatchTestSettings = new PreMatchTestsSettings(
            RunInVenueFeedConnectivityTest: _liveStatsEnvironment.Configuration.IsInVenueFeedEnabled,
            RunLiveStreamConnectivityTest: _liveStatsEnvironment.Configuration.IsDataWareHouseLiveStreamEnabled,
            RemoteDataHeartbeatTestSettings: remoteDataHeartbeatTestSettings);

        // The runner receives the fixture id as its key together with the settings built above,
        // and returns the tests as an array.
        return _preMatchTestsRunner.GetOrCreateTests(fixtureId, defaultPreMatchTestSettings);
    }

    public void CancelSystemChecksRun(string fixtureId)
    {
        // Cancellation is addressed by fixture id alone and carries no correlation id.
        _preMatchTestsRunner.CancelTestsRun(fixtureId);
    }

    public async Task RunSystemChecks(string fixtureId, Guid correlationId)
    {
        await _preMatchTestsRunner.RunTests(fixtureId, correlationId);
    }
}
