/*
 * Exposes re-streaming to SignalR clients as two hub methods that delegate to the shared
 * ReStreamingService. Progress is not returned from these calls; the service raises status events,
 * and the broadcaster pushes them to clients separately. Failures are logged and rethrown as the
 * hub failure built by HubHelper.Failure, with a localized message.
 */
using QuadeTra.LiveStats.Football.Hubs.Properties;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.Logging;
using Microsoft.AspNetCore.SignalR;
using System;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Football.Hubs.ReStreaming
{
    public class ReStreamingHub : Hub<IReStreamingHubClient>
    {
        static readonly ILogger _logger = LoggerManager.GetLogger<ReStreamingHub>();

        private readonly ReStreamingService _reStreamingService;
        public ReStreamingHub(ReStreamingService reStreamingService)
        {
            _reStreamingService = reStreamingService;
        }

        public void ReStreamGames(RequestMetadata requestMetadata, string[] fixtureIds, string seAkKey)
        {
            try
            {
                // The service method is async void, so this returns once the run reaches its first
                // await; later per-game outcomes arrive only through status events.
                _reStreamingService.ReStreamGames(fixtureIds, seAkKey);

            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error in re-streaming games.");
                throw HubHelper.Failure(Resources.ReStreamingHub_ReStreamGames_Couldn_t_re_stream_all_games, ex);
            }
        }


        public void CancelReStreaming(RequestMetadata requestMetadata)
        {
            try
            {
                _reStreamingService.CancelReStreaming();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error cancelling games re-streaming.");
                throw HubHelper.Failure(Resources.ReStreamingHub_CancelReStreaming_Error_occured_while_cancelling_games_re_streaming, ex);
            }
        }
    }
}
