/*
 * SignalR hub that starts and stops the in-venue TV feed listener, stores its default port in the
 * environment configuration and reports listener and client status. Each operation has a plain
 * variant that forwards a null fixture id to a fixture-aware one. The fixture-aware variants also
 * store the feed's on or off state for that fixture, but only when an id is given. Every failure
 * is logged and rethrown as a hub failure with a localized message.
 */
using System;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using Microsoft.AspNetCore.SignalR;
using InVenueFeedSettings = QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings.InVenueFeedSettings;

namespace QuadeTra.LiveStats.Basketball.Hubs.TvFeed
{
	public class TvFeedHub : Hub<ITvFeedHubClient>
	{
		private readonly ILiveStatsEnvironment _environment;
		private readonly IInVenueFeedListener _listener;
		private readonly IInVenueFeedClientManager _manager;
		private readonly IInVenueFeedSettingsRepository _inVenueFeedSettingsRepository;

		public TvFeedHub(
			IInVenueFeedListener listener,
			IInVenueFeedClientManager manager,
			IInVenueFeedSettingsRepository inVenueFeedSettingsRepository,
			ILiveStatsEnvironment environment)
		{
			_listener = listener;
			_environment = environment;
			_manager = manager;
			_inVenueFeedSettingsRepository = inVenueFeedSettingsRepository;
		}

		/// <summary>
		/// With a null fixture id, the listener stops but no per-fixture settings are stored.
		/// </summary>
		public void StopTvFeed(RequestMetadata requestMetadata)
		{
			StopTvFeedWithFixtureId(requestMetadata, null);
		}

		public void StopTvFeedWithFixtureId(RequestMetadata requestMetadata, string fixtureId)
		{
			try
			{
				// Connected clients are dropped before the listener stops.
				_manager.DisconnectAllClients();
				_listener.StopListener();

				if (!string.IsNullOrEmpty(fixtureId))
				{
					// The stored port is the configured default, not a port supplied by the
					// caller.
					_inVenueFeedSettingsRepository.Store(new InVenueFeedSettings { FixtureId = fixtureId, IsOn = false, PortNumber = _environment.Configuration.TvFeedListenerPort });
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Failed to stop TV Feed.");

				throw HubHelper.Failure(Properties.Resources.Couldn_t_stop_TV_Feed, ex);
			}
		}

		public void StartTvFeed(RequestMetadata requestMetadata, int port)
		{
			StartTvFeedWithFixtureId(requestMetadata, port, null);
		}

		public void StartTvFeedWithFixtureId(RequestMetadata requestMetadata, int port, string fixtureId)
		{
			try
			{
				// The port is saved before the listener starts, so it stays persisted even if
				// starting fails.
				_environment.Configuration.TvFeedListenerPort = port;
				_environment.SaveConfiguration();
				// The hub does not wait on or inspect what StartListenerAsync returns. Only
				// exceptions raised during the call itself reach the catch, and the fixture is
				// stored as on without waiting for the listener.
				_listener.StartListenerAsync(port);

				if (!string.IsNullOrEmpty(fixtureId))
				{
                    _inVenueFeedSettingsRepository.Store(new InVenueFeedSettings { FixtureId = fixtureId, IsOn = true, PortNumber = port });
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Failed to start TV Feed.");

				throw HubHelper.Failure(Properties.Resources.Couldn_t_start_TV_Feed, ex);
			}
		}

		/// <summary>
		/// Only the saved default changes; a listener that is already running keeps its current
		/// port.
		/// </summary>
		public void SetTvFeedDefaultPort(RequestMetadata requestMetadata, int port)
		{
			try
			{
				_environment.Configuration.TvFeedListenerPort = port;
				_environment.SaveConfiguration();
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Failed to set TV Feed default port.");

				throw HubHelper.Failure(Properties.Resources.Couldn_t_set_TV_Feed_default_port, ex);
			}
		}

		public TvFeedStatusViewModel GetTvFeedStatus(RequestMetadata requestMetadata)
		{
			try
			{
				// Cast throws InvalidCastException if any client is not a basketball client; that
				// exception is caught below and reported as a status failure.
				var result = new TvFeedStatusViewModel
				{
					Listener = _listener.ToViewModel(_environment.Configuration, false),
					Clients = _manager.Clients.Cast<IBasketballInVenueFeedClient>().Select(c => c.ToViewModel()).ToArray()
				};

				return result;
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Failed to get TV Feed status.");

				throw HubHelper.Failure(Properties.Resources.Couldn_t_get_TV_Feed_status, ex);
			}
		}

		private static readonly ILogger _logger = LoggerManager.GetLogger<TvFeedHub>();
	}
}
