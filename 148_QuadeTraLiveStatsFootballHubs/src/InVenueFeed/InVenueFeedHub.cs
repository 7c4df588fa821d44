/*
 * Exposes SignalR methods that stop and start the in-venue feed, change its default port and
 * report its status. The start and default-port calls write the port into the environment
 * configuration and save it. The status call reads that saved value back as the listener's last
 * port. When a fixture id is given, start and stop also store a per-fixture settings record with
 * an on/off flag and a port. Every method logs any failure and rethrows it as a hub failure
 * carrying a localized message.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Football.Configuration;
using QuadeTra.LiveStats.Football.Hubs.InVenueFeed.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Properties;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using QuadeTra.Logging;
using Microsoft.AspNetCore.SignalR;
using InVenueFeedSettings = QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings.InVenueFeedSettings;

namespace QuadeTra.LiveStats.Football.Hubs.InVenueFeed
{
    public class InVenueFeedHub : Hub<IInVenueFeedHubClient>
    {
        private readonly LiveStatsEnvironment<League> _environment;
        private readonly IInVenueFeedClientManager _inVenueFeedClientManager;
        private readonly IInVenueFeedListener _inVenueFeedListener;
        private readonly IInVenueFeedSettingsRepository _inVenueFeedSettingsRepository;

        public InVenueFeedHub(
            LiveStatsEnvironment<League> environment,
            IInVenueFeedClientManager inVenueFeedClientManager,
            IInVenueFeedListener inVenueFeedListener,
            IInVenueFeedSettingsRepository inVenueFeedSettingsRepository)
        {
            _environment = environment;
            _inVenueFeedClientManager = inVenueFeedClientManager;
            _inVenueFeedListener = inVenueFeedListener;
            _inVenueFeedSettingsRepository = inVenueFeedSettingsRepository;
        }

        /// <summary>
        /// A null fixture id skips the per-fixture settings step, so this only stops clients and
        /// the listener.
        /// </summary>
        public void StopInVenueFeed(RequestMetadata requestMetadata)
        {
            StopInVenueFeedWithFixtureId(requestMetadata, null);
        }

        public void StopInVenueFeedWithFixtureId(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                // Clients are disconnected first and the listener is stopped second. The
                // configured port is left unchanged, so a later status call still reports it as
                // the last port.
                _inVenueFeedClientManager.DisconnectAllClients();
                _inVenueFeedListener.StopListener();

                if (!string.IsNullOrEmpty(fixtureId))
                {
                    // This method takes no port, so the record gets the saved configuration port.
                    _inVenueFeedSettingsRepository.Store(new InVenueFeedSettings
                    {
                        FixtureId = fixtureId,
                        IsOn = false,
                        PortNumber = _environment.Configuration.TvFeedListenerPort
                    });
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to stop In Venue Feed.");
                // Every hub method follows this log-then-rethrow pattern, each with its own
                // resource message.
                throw HubHelper.Failure(Resources.Couldn_t_stop_In_Venue_Feed, e);
            }
        }

        public void StartInVenueFeed(RequestMetadata requestMetadata, int port)
        {
            StartInVenueFeedWithFixtureId(requestMetadata, port, null);
        }

        public void StartInVenueFeedWithFixtureId(RequestMetadata requestMetadata, int port, string fixtureId)
        {
            try
            {
                // The port is saved before the listener starts. It therefore becomes the new
                // default even if starting the listener then throws.
                _environment.Configuration.TvFeedListenerPort = port;
                _environment.SaveConfiguration();

                _inVenueFeedListener.StartListenerAsync(port);

                if (!string.IsNullOrEmpty(fixtureId))
                {
                    // Marks the fixture as on with the requested port. For example, fixture "F1"
                    // on port 5000 stores FixtureId F1, IsOn true and PortNumber 5000.
                    _inVenueFeedSettingsRepository.Store(new InVenueFeedSettings
                    {
                        FixtureId = fixtureId, 
                        IsOn = true, 
                        PortNumber = port
                    });
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to start In Venue Feed.");
                throw HubHelper.Failure(Resources.Couldn_t_start_In_Venue_Feed, e);
            }
        }

        /// <summary>
        /// Only changes and saves the configured port. A running listener is not touched, so its
        /// current port can differ from the configured one.
        /// </summary>
        public void SetInVenueFeedDefaultPort(RequestMetadata requestMetadata, int port)
        {
            try
            {
                _environment.Configuration.TvFeedListenerPort = port;
                _environment.SaveConfiguration();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to set In Venue Feed default port.");
                throw HubHelper.Failure(Resources.Couldn_t_set_In_Venue_Feed_default_port, e);
            }
        }

        public DataContracts.InVenueFeedStatusViewModel GetInVenueFeedStatus(RequestMetadata requestMetadata)
        {
            try
            {
                // Each client is cast to IFootballInVenueFeedClient. One client of another type
                // makes the whole call fail through the catch below.
                return new DataContracts.InVenueFeedStatusViewModel
                {
                    Listener = _inVenueFeedListener.ToViewModel(_environment.Configuration),
                    Clients = _inVenueFeedClientManager.Clients.Cast<Football.InVenueFeed.Clients.IFootballInVenueFeedClient>().Select(c => c.ToViewModel()).ToArray()
                };
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to get In Venue Feed status.");
                throw HubHelper.Failure(Resources.Couldn_t_get_In_Venue_Feed_status, e);
            }
        }

        /// <summary>
        /// Static, so one logger is shared by all hub instances.
        /// </summary>
        private static readonly ILogger _logger = LoggerManager.GetLogger<InVenueFeedHub>();
    }
}
