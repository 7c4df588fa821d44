using System;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Hubs.LiveStream.Interfaces;
using QuadeTra.LiveStats.Hubs.LiveStream.Models;
using QuadeTra.LiveStats.Hubs.Properties;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
namespace QuadeTra.LiveStats.Hubs.LiveStream;

/// <summary>
/// Middleware for working with <see cref="ILiveStreamController"/> via SignalR.
/// </summary>
public sealed class LiveStreamHub : Hub<ILiveStreamHubClient>
{
    private readonly ILogger<LiveStreamHub> _logger;
    private readonly ILiveStreamController _liveStreamController;
    private readonly ILiveStatsEnvironment _environment;

    /// <summary>
    /// Initializes a new instance of the <see cref="LiveStreamHub"/> class.
    /// </summary>
    /// <param name="logger">A logger.</param>
    /// <param name="liveStreamController">Provides access to LiveStream related operations.</param>
    /// <param name="environment">Provides access to configuration.</param>
    public LiveStreamHub(ILogger<LiveStreamHub> logger, ILiveStreamController liveStreamController, ILiveStatsEnvironment environment)
    {
        _logger = logger;
        _liveStreamController = liveStreamController;
        _environment = environment;
    }

    /// <summary>
    /// Connects to the LiveStream server for fixture.
    /// </summary>
    /// <param name="requestMetadata">Client-side metadata associated with the request, like authentication context, user understanding, command type.</param>
    /// <param name="fixtureId">The id of the fixture.</param>
    public void Connect(RequestMetadata requestMetadata, string fixtureId)
    {
        // Nothing here catches errors, unlike the other hub methods, so whatever the controller
        // throws reaches the client as it is.
        _liveStreamController.Connect(fixtureId);
    }

    /// <summary>
    /// Sets default port to connect to LiveStream server.
    /// </summary>
    /// <param name="c">Client-side metadata associated with the request, like authentication context, user understanding, command type.</param>
    /// <param name="port">The port.</param>
    public void SetDefaultPort(RequestMetadata c, int port)
    {
        try
        {
            // The new port is saved to configuration before the running connection is told about
            // it. If ChangePort throws, the saved value stays changed anyway.
            _environment.Configuration.DataWareHouseLiveStreamPort = port;
            _environment.SaveConfiguration();

            _liveStreamController.ChangePort(port);
        }
        catch (Exception e)
        {
            // Only a fixed resource message goes to the client; the exception details are kept in
            // the log.
            _logger.LogError(e, "Error while setting default port.");
            throw HubHelper.Failure(Resources.Couldn_t_set_default_port_for_live_stream_connection);
        }
    }

    /// <summary>
    /// Gets configuration for LiveStream connection.
    /// </summary>
    /// <param name="c">Client-side metadata associated with the request, like authentication context, user understanding, command type.</param>
    public LiveStreamConfiguration GetConfiguration(RequestMetadata c)
    {
        try
        {
            // Every value is read from the current configuration on each call, so a port set
            // through SetDefaultPort shows up on the next call.
            return new LiveStreamConfiguration
            {
                Port = _environment.Configuration.DataWareHouseLiveStreamPort,
                TimeBeforeConnectingToStatsEngineMilliseconds = (int)_environment.Configuration.PublishTimeBeforeGameStart.TotalMilliseconds,
                Url = _environment.Configuration.DataWareHouseLiveStreamServiceHost
            };
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error while getting live stream configuration.");
            throw HubHelper.Failure(Resources.Couldn_t_get_live_stream_configuration);
        }
    }
}
