/*
 * A SignalR hub that lets clients start a live-stream connection for a fixture, change the default
 * live-stream port and read the configured port. Connect first asks the controller whether the
 * fixture is already connected. If it is, the hub broadcasts one shared "connected" status model
 * to every client; if not, it asks the controller to connect and sends nothing itself. The port
 * and configuration calls turn exceptions into hub failures built from resource messages, and
 * unexpected errors are logged first.
 */
using System;
using Microsoft.AspNet.SignalR;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;

namespace QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse
{
    public class DataWarehouseHub : Hub<IDataWarehouseHubClient>
    {
        private readonly LiveStreamPortChanger _portChanger;
        private readonly ILiveStreamController _liveStreamController;
        private readonly ILiveStatsEnvironment _environment;
        private static readonly ILogger _logger = LoggerManager.GetLogger<DataWarehouseHub>();
        /// <summary>
        /// Static and shared by every hub instance, with Connected fixed to true, so every "already
        /// connected" broadcast sends this same object; changing it changes what all later
        /// broadcasts carry.
        /// </summary>
        private static readonly LiveStreamConnectionViewModel _model = new LiveStreamConnectionViewModel() { Connected = true };
        
        public DataWarehouseHub(ILiveStreamController liveStreamController, 
            ILiveStatsEnvironment environment,
            LiveStreamPortChanger portChanger)
        {
            _portChanger = portChanger;
            _liveStreamController = liveStreamController;
            _environment = environment;
        }

        public void Connect(RequestMetadata requestMetadata, string fixtureId)
        {
            // Already connected: the status goes to all clients, not only the caller, so every
            // open client hears it again on each repeated Connect call.
            if (_liveStreamController.IsConnected(fixtureId))
            {
                Clients.All.OnLiveStreamPublisherConnectionStatusChanged(_model);
            }
            else
            {
                // Not connected: the hub sends no message here, so any status notice after this
                // point has to come from the controller side.
                _liveStreamController.Connect(fixtureId);
            }
        }

        public void SetDefaultPort(RequestMetadata requestMetadata, int port)
        {
            try
            {
                _portChanger.SetDefaultPort(port);
            }
            catch (ArgumentException)
            {
                // An ArgumentException from the port changer becomes a failure with the resource
                // message only, without logging and without the inner exception. This catch must
                // come before the general one, or the general one would take these cases.
                throw HubHelper.Failure(Resources.Couldn_t_set_default_port_for_live_stream_connection);
            }
            catch (Exception ex)
            {
                // Any other exception is logged and kept as the inner exception of the hub
                // failure.
                _logger.Error(ex, "Error while setting default port.");
                throw HubHelper.Failure(Resources.Couldn_t_set_default_port_for_live_stream_connection, ex);
            }
        }

        public GetConfigurationResultViewModel GetConfiguration(RequestMetadata requestMetadata)
        {
            try
            {
                // The port is read from the environment configuration on every call rather than
                // cached, so it reflects whatever the configuration holds at that moment.
                return new GetConfigurationResultViewModel
                {
                    Port = _environment.Configuration.DataWareHouseLiveStreamPort
                };
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while getting live stream configuration.");
                throw HubHelper.Failure(Resources.Couldn_t_get_live_stream_configuration, ex);
            }
        }
    }
}
