/*
 * SignalR hub that controls the TV feed: it starts and stops the listener, sets the default
 * listener port and reports listener and client status. Each method does its work inside a try
 * block. On any exception it logs the exception and throws the failure built by HubHelper.Failure
 * from a localized message, so the caller sees one fixed message per operation instead of the raw
 * exception. When a fixture id is supplied, starting and stopping also store that fixture's
 * enabled flag and port in the TV feed settings repository.
 */
using System;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.TvFeed;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using RequestMetadata = QuadeTra.LiveStats.Hubs.RequestMetadata;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Listeners;
using Microsoft.AspNet.SignalR;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.TvFeed
{
    public class TvFeedHub : Hub<ITvFeedHubClient>
    {
        private readonly LiveStatsEnvironment environment;
        private readonly ITvFeedListener listener;
        private readonly ITvFeedClientManager manager;
        private readonly ITvFeedSettingsRepository tvFeedSettingsRepository;
        private static readonly ILogger Logger = LoggerManager.GetLogger<TvFeedHub>();

        public TvFeedHub(ITvFeedListener listener,
            ITvFeedClientManager manager,
            ITvFeedSettingsRepository tvFeedSettingsRepository,
            LiveStatsEnvironment environment)
        {
            this.listener = listener;
            this.environment = environment;
            this.manager = manager;
            this.tvFeedSettingsRepository = tvFeedSettingsRepository;
        }

        /// <summary>
        /// Stops the feed without storing any per-fixture settings.
        /// </summary>
        public void StopTvFeed(RequestMetadata requestMetadata)
        {
            StopTvFeed(requestMetadata, null);
        }

        public void StopTvFeed(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                // Clients are disconnected before the listener stops.
                this.manager.DisconnectAllClients();
                this.listener.StopListener();
                if (!string.IsNullOrEmpty(fixtureId))
                {
                    // Stores the feed as disabled, together with the port taken from
                    // configuration.
                    this.tvFeedSettingsRepository.StoreTvFeedSettings(fixtureId, false,
                        this.environment.Configuration.TvFeedListenerPort);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to stop TV Feed.");

                throw HubHelper.Failure(Resources.Couldn_t_stop_TV_Feed);
            }
        }

        /// <summary>
        /// Starts the feed without storing any per-fixture settings.
        /// </summary>
        public void StartTvFeed(RequestMetadata requestMetadata, int port)
        {
            StartTvFeed(requestMetadata, port, null);
        }

        public void StartTvFeed(RequestMetadata requestMetadata, int port, string fixtureId)
        {
            try
            {
                // The port is written to configuration and saved before the listener starts, so it
                // stays saved even if starting then fails.
                this.environment.Configuration.TvFeedListenerPort = port;
                this.environment.SaveConfiguration();
                this.listener.StartListenerAsync(port);
                if (!string.IsNullOrEmpty(fixtureId))
                {
                    this.tvFeedSettingsRepository.StoreTvFeedSettings(fixtureId, true, port);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to start TV Feed.");

                throw HubHelper.Failure(Resources.Couldn_t_start_TV_Feed);
            }
        }

        /// <summary>
        /// Changes only the saved port; a running listener is not restarted.
        /// </summary>
        public void SetTvFeedDefaultPort(RequestMetadata requestMetadata, int port)
        {
            try
            {
                this.environment.Configuration.TvFeedListenerPort = port;
                this.environment.SaveConfiguration();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to set TV Feed default port.");

                throw HubHelper.Failure(Resources.Couldn_t_set_TV_Feed_default_port);
            }
        }

        public TvFeedStatusViewModel GetTvFeedStatus(RequestMetadata requestMetadata)
        {
            try
            {
                // Always reports reconnecting as false. Only the broadcaster's stop handling can
                // report true.
                return new TvFeedStatusViewModel
                {
                    Listener = this.listener.ToViewModel(environment.Configuration, false),

                    Clients = this.manager.Clients.ToViewModel()
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to get TV Feed status.");

                throw HubHelper.Failure(Resources.Couldn_t_get_TV_Feed_status);
            }
        }
    }
}
