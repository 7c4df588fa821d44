/*
 * SignalR hub through which clients connect to and disconnect from a scoreboard device, read its
 * stored settings and query or start the ScoreConnect service. Connecting is gated twice: by the
 * configuration flag and by the license option, both checked in IsConnectionAvailable. Device
 * state lives in IScoreboardStateService and is keyed by fixture id. ScoreConnect calls go through
 * the installation controller, whose retry settings the constructor pushes from the environment
 * configuration. Failures are handled in three ways: some methods log and rethrow, others log and
 * return a fallback value, and Disconnect logs and swallows the error.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Services;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.LocalStorage.LiveScoreboard;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Extensions;
using QuadeTra.LiveStats.Licensing.Services;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using ExternalModels = QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using IActiveFixtureProvider = QuadeTra.LiveStats.Basketball.ScoreboardInterface.IActiveFixtureProvider;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface;

public sealed class ScoreboardInterfaceHub : Hub<IScoreboardInterfaceHubClient>
{
    private readonly ILogger<ScoreboardInterfaceHub> _logger;
    private readonly ILiveStatsEnvironment _liveStatsEnvironment;
    private readonly IScoreboardStateService _scoreboardStateService;
    private readonly IScoreConnectInstallationController _scoreConnectInstallationController;
    private readonly IActiveLicenseProvider _activeLicenseProvider;
    private readonly IScoreboardInterfaceConfiguration _scoreboardInterfaceConfiguration;
    /// <summary>
    /// Metric names come from this hub's type with "-" as separator and are used for the timing
    /// scopes below.
    /// </summary>
    private readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create(typeof(ScoreboardInterfaceHub), "-");
    private readonly IActiveFixtureProvider _activeFixtureProvider;

    public ScoreboardInterfaceHub(
        ILogger<ScoreboardInterfaceHub> logger,
        ILiveStatsEnvironment liveStatsEnvironment,
        IScoreboardStateService scoreboardStateService,
        IScoreConnectInstallationController scoreConnectInstallationController,
        IActiveLicenseProvider activeLicenseProvider,
        IScoreboardInterfaceConfiguration scoreboardInterfaceConfiguration,
        IActiveFixtureProvider activeFixtureProvider)
    {
        _logger = logger;
        _liveStatsEnvironment = liveStatsEnvironment;
        _activeFixtureProvider = activeFixtureProvider;
        _scoreboardStateService = scoreboardStateService;
        _scoreConnectInstallationController = scoreConnectInstallationController;
        _activeLicenseProvider = activeLicenseProvider;
        _scoreboardInterfaceConfiguration = scoreboardInterfaceConfiguration;
        // SignalR creates a hub instance per invocation, so these retry settings are pushed to the
        // controller again on every hub call.
        _scoreConnectInstallationController.InitializeSettings(new ExternalModels.ScoreConnectInstallationSettings
        {
            ScoreConnectServiceStartRetryWaitTime = liveStatsEnvironment.Configuration.ScoreConnectRetryStartServiceWaitTime,
            ScoreConnectStartServiceRetryTimes = liveStatsEnvironment.Configuration.ScoreConnectRetryStartServiceTimes
        });
    }

    public ConnectionStatus GetCurrentConnectionStatus(RequestMetadata _)
    {
        return _scoreboardStateService.GetCurrentConnectionStatus().ToHubModel();
    }

    /// <summary>
    /// The not-enabled failure is thrown inside the try. It therefore reaches the catch below, and
    /// the caller gets a Disconnected result with the generic error message instead of an
    /// exception.
    /// </summary>
    public ScoreboardInterfaceResultModel StartZalviMexReader(RequestMetadata _, ZalvimexModel model, string fixtureId)
    {
        try
        {
            if (!IsConnectionAvailable())
                throw HubHelper.Failure(Properties.Resources.ScoreboardInterfaceIsNotEnabled);

            // The timing scope covers only the counter increment; SetAndConnect runs after the
            // scope has been disposed.
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName("Time to connect to ScoreHub reader", nameof(StartZalviMexReader))))
            {
                Instrument.IncrementCounter(_activeFixtureProvider.IsRemote
                    ? "UserStartedScoreHubScoreboardConnectionRemoteGame"
                    : "UserStartedScoreHubScoreboardConnectionManualGame");
            }

            // Any exception from the device connection is turned into the Disconnected result
            // below.
            _scoreboardStateService.SetAndConnect(fixtureId, model.ScoreboardInterfaceType.ToExternalModel(), model.BotNumber, model.ExternalIpAddress, model.Port);
        }
        catch (Exception ex)
        {
            // The counter name embeds the enum member's name, so a type named T in a remote game
            // yields "FailedToConnectToTRemoteGame".
            var deviceTypeName = model.ScoreboardInterfaceType.ToString();
            _logger.LogError(ex,"[{fixtureId}] Unexpected exception when connecting to ZalviMex device", fixtureId);
            Instrument.IncrementCounter(_activeFixtureProvider.IsRemote
                ? $"FailedToConnectTo{deviceTypeName}RemoteGame"
                : $"FailedToConnectTo{deviceTypeName}ManualGame");
            return new ScoreboardInterfaceResultModel
            {
                ConnectionStatus = ExternalModels.ConnectionStatus.Disconnected.ToHubModel(),
                ScoreboardInterfaceType = model.ScoreboardInterfaceType,
                Message = Properties.Resources.UnexpectedError
            };
        }
        // Connected is reported as soon as SetAndConnect returns without throwing; the state
        // service is not queried again.
        return new ScoreboardInterfaceResultModel
        {
            ConnectionStatus = ExternalModels.ConnectionStatus.Connected.ToHubModel(),
            ScoreboardInterfaceType = model.ScoreboardInterfaceType
        };
    }

    /// <summary>
    /// Errors are logged and not rethrown, so the caller cannot tell a failed disconnect from a
    /// successful one.
    /// </summary>
    public void Disconnect(RequestMetadata _, string fixtureId)
    {
        try
        {
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName("Time to stop zalvimex reader", nameof(Disconnect))))
            {
                Instrument.IncrementCounter(_activeFixtureProvider.IsRemote
                    ? "UserStoppedScoreboardInterfaceConnectionRemoteGame"
                    : "UserStoppedScoreboardInterfaceConnectionManualGame");
                _logger.LogInformation("[{fixtureId}] User disconnected from scoreboard interface.", fixtureId);
                _scoreboardStateService.DisconnectAndReset(fixtureId);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex,"[{fixtureId}] Error while disconnecting from scoreboard.", fixtureId);
        }
    }

    public ScoreboardInterfaceConfigurationModel GetConfiguration(RequestMetadata _)
    {
        // The license may be null here; CreateModel treats that as not allowed.
        var activeLicense = _activeLicenseProvider.GetActiveLicense();
        return _scoreboardInterfaceConfiguration.CreateModel(activeLicense);
    }

    public string GetScoreConnectInstallerUrl(RequestMetadata _)
    {
        return _liveStatsEnvironment.Configuration.ScoreConnectInstallerUrl;
    }
    
    public async Task<ScoreConnectInstallationStatus> GetCurrentScoreConnectInstallationStatus(RequestMetadata _)
    {
        return (await _scoreConnectInstallationController.CheckInstallationStatus()).ToHubModel();
    }

    /// <summary>
    /// Any failure to start the service is reported as false instead of propagating to the client.
    /// </summary>
    public async Task<bool> StartScoreConnectService(RequestMetadata _)
    {
        try
        {
            return await _scoreConnectInstallationController.StartScoreConnectService()
                .ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex,"Unexpected exception when starting ScoreConnect Service.");

            return false;
        }
    }

    /// <summary>
    /// The target address is resolved by GetLocalScoreConnectIp, so an unparsable address throws
    /// inside the try, is logged, and then reaches the caller.
    /// </summary>
    public async Task<SelectedScoreConnectConfigurations> GetSelectedScoreConnectConfigurations(RequestMetadata _, string externalIpAddress, int? port)
    {
        try
        {
            var configurations = await _scoreConnectInstallationController.GetSelectedScoreConnectConfigurations(GetLocalScoreConnectIp(externalIpAddress,port));
            return configurations.ToHubModel();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex,"Unexpected exception when calling GetSelectedScoreConnectConfigurations Api.");
            throw;
        }
    }

    public async Task<ScoreConnectStatus> GetScoreConnectStatus(RequestMetadata _, string externalIpAddress, int? port)
    {
        try
        {
            var status = await _scoreConnectInstallationController.GetScoreConnectStatus(GetLocalScoreConnectIp(externalIpAddress,port));
            return status.ToHubModel();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Unexpected exception when calling ScoreConnect Api.");
            throw;
        }
    }

    /// <summary>
    /// Returns null when no settings are stored for the fixture, which is why the log call uses
    /// null-conditional access.
    /// </summary>
    public LiveScoreboardDataModel GetCurrentScoreboardData(RequestMetadata _, string fixtureId)
    {
        var liveScoreboardSettings = _scoreboardStateService.GetScoreboardSettings(fixtureId);
        var liveScoreboardDataModel = Translate(liveScoreboardSettings);
        _logger.LogInformation("Current scoreboard settings: Bot: {BotNumber}, type: {ClockType}, ip: {IpAddress}", liveScoreboardDataModel?.BotNumber, liveScoreboardDataModel?.ClockType, liveScoreboardDataModel?.IpAddress);
        return liveScoreboardDataModel;
    }

    public string GetDefaultScoreConnectUrl(RequestMetadata _)
    {
        return _liveStatsEnvironment.Configuration.ScoreConnectUrl;
    }
    
    /// <summary>
    /// The stored clock type is cast by numeric value to the local-storage ClockType before
    /// mapping, so both enums must keep matching numbers; a missing type gives a null ClockType.
    /// </summary>
    private LiveScoreboardDataModel Translate(LiveScoreboardSettings liveScoreboardData)
    {
        if (liveScoreboardData is null)
        {
            return null;
        }

        return new LiveScoreboardDataModel
        {
            ClockType = liveScoreboardData.Type.HasValue
                ? ((QuadeTra.LiveStats.Basketball.LocalStorage.ClockType)liveScoreboardData.Type.Value).ToHubModel()
                : null,
            IpAddress = liveScoreboardData.IpAddress,
            BotNumber = liveScoreboardData.BotNumber
        };
    }
    
    /// <summary>
    /// The license is read only when the configuration flag is on; otherwise this returns false
    /// without consulting it.
    /// </summary>
    private bool IsConnectionAvailable()
    {
        if (!_scoreboardInterfaceConfiguration.IsEnabled())
            return false;

        var license = _activeLicenseProvider.GetActiveLicense();
        var result = license.Allow(LicenseOptionName.AllowToEnableScoreboardInterface);
        return result;
    }

    private string GetLocalScoreConnectIp(string ipAddress, int? port)
    {
        if (string.IsNullOrEmpty(ipAddress))
        {
            return new UriBuilder(_liveStatsEnvironment.Configuration.ScoreConnectUrl).Uri.ToString();
        }

        // In ScoreConnect we only assume that devices are listening on HTTP for simplicity.
        // We use a temporary UriBuilder to validate the ipAddress and set the port if provided.
        var uriBuilder = new UriBuilder("http", ipAddress);
        if (port.HasValue)
        {
            // The UriBuilder.Port setter throws ArgumentOutOfRangeException for values outside -1
            // to 65535.
            uriBuilder.Port = port.Value;
        }

        return uriBuilder.Uri.ToString();
    }
}
