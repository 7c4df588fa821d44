/*
 * Relays LiveStream events to SignalR clients through the hub client notifier. The constructor
 * subscribes five handlers to the controller, the publish state service and the publish state
 * handler, and Dispose removes the same five, so an instance keeps receiving events until it is
 * disposed. Each handler turns its event args into a hub model (ProgressState,
 * LiveStreamConnectionState or a bool) and makes one notifier call. Only the progress handler
 * catches exceptions. A failure in the status handler, including an unknown status rejected by
 * Translate, propagates to whoever raised the event.
 */
using System;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Hubs.LiveStream.Interfaces;
using QuadeTra.LiveStats.Hubs.LiveStream.Models;
using QuadeTra.LiveStats.Hubs.Properties;
using QuadeTra.LiveStats.Models;
using Microsoft.Extensions.Logging;
using LiveStreamStatus = QuadeTra.LiveStats.Hubs.LiveStream.Models.LiveStreamStatus;
namespace QuadeTra.LiveStats.Hubs.LiveStream.Services;

/// <summary>
/// Notifies UI about changes to the LiveStream.
/// </summary>
public sealed class LiveStreamStatusService : ILiveStreamStatusService, IDisposable
{
    private readonly ILogger<LiveStreamStatusService> _logger;
    private readonly ILiveStreamController _liveStreamController;
    private readonly ILiveStreamPublishStateService _liveStreamPublishStateService;
    private readonly ILiveStreamHubClientNotifier _liveStreamHubClientNotifier;
    private readonly IPublishStateHandler _publishStateHandler;

    /// <summary>
    /// Subscriptions are made at the end of construction, so handlers can fire as soon as the
    /// constructor returns and every dependency field is already assigned.
    /// </summary>
    public LiveStreamStatusService(
        ILogger<LiveStreamStatusService> logger,
        ILiveStreamController liveStreamController,
        ILiveStreamPublishStateService liveStreamPublishStateService,
        ILiveStreamHubClientNotifier liveStreamHubClientNotifier,
        IPublishStateHandler publishStateHandler)
    {
        _logger = logger;
        _liveStreamController = liveStreamController;
        _liveStreamPublishStateService = liveStreamPublishStateService;
        _liveStreamHubClientNotifier = liveStreamHubClientNotifier;
        _publishStateHandler = publishStateHandler;

        _publishStateHandler.PublishableStatusChanged += PublishStateHandlerOnPublishableStatusChanged;
        _liveStreamController.LiveStreamStatusChanged += LiveStreamControllerOnLiveStreamStatusChanged;
        _liveStreamController.LiveStreamProgressChanged += LiveStreamControllerOnLiveStreamProgressChanged;
        _liveStreamPublishStateService.LiveStreamPublishStarted += LiveStreamPublishStateServiceOnLiveStreamPublishStarted;
        _liveStreamPublishStateService.LiveStreamPublishStopped += LiveStreamPublishStateServiceOnLiveStreamPublishStopped;
    }

    /// <summary>
    /// Removes exactly the handlers added in the constructor. Without this the event sources keep
    /// referencing this instance and keep invoking its handlers after it is no longer used.
    /// </summary>
    public void Dispose()
    {
        _publishStateHandler.PublishableStatusChanged -= PublishStateHandlerOnPublishableStatusChanged;
        _liveStreamController.LiveStreamProgressChanged -= LiveStreamControllerOnLiveStreamProgressChanged;
        _liveStreamController.LiveStreamStatusChanged -= LiveStreamControllerOnLiveStreamStatusChanged;
        _liveStreamPublishStateService.LiveStreamPublishStarted -= LiveStreamPublishStateServiceOnLiveStreamPublishStarted;
        _liveStreamPublishStateService.LiveStreamPublishStopped -= LiveStreamPublishStateServiceOnLiveStreamPublishStopped;
    }

    /// <summary>
    /// Builds the progress model from the event args. The post-game edits flag is read from the
    /// controller when the handler runs, not taken from the event.
    /// </summary>
    private void LiveStreamControllerOnLiveStreamProgressChanged(object sender, LiveStreamProgressChangedEventArgs eventArgs)
    {
        try
        {
            // Any failure while building or sending the model is caught below, logged and not
            // rethrown, so it never reaches the code that raised the event.
            ProgressState liveStreamProgress = new()
            {
                FixtureId = eventArgs.FixtureId,
                LastMessageId = eventArgs.LiveStreamProgress.LastMessageId,
                LastAcknowledgedMessageId = eventArgs.LiveStreamProgress.LastAcknowledgedMessageId,
                IsSubmitPostGameEditsInProgress = _liveStreamController.IsSubmitPostGameEditsInProgress
            };

            _logger.LogInformation("Notifying LiveStream progress changed: LastMessageId: {0}, LastAcknowledgedMessageId: {1}", liveStreamProgress.LastMessageId, liveStreamProgress.LastAcknowledgedMessageId);
            _liveStreamHubClientNotifier.NotifyLiveStreamPublishProgressChanged(liveStreamProgress);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error while getting liveStream publish progress.");
        }
    }

    private void LiveStreamControllerOnLiveStreamStatusChanged(object sender, LiveStreamStatusChangedEventArgs eventArgs)
    {
        _logger.LogDebug("LiveStream connection status change received: {0}", eventArgs.LiveStreamStatus);

        string message;
        // Failure messages are wrapped in resource text. All other statuses pass the event message
        // through unchanged, null included.
        if (eventArgs.LiveStreamStatus == DataWarehouse.LiveStream.LiveStreamStatus.ConnectionFailure)
        {
            // An empty or null message yields the generic failure text. A message such as
            // "timeout" is inserted into the formatted failure resource instead.
            message = string.IsNullOrEmpty(eventArgs.Message) ? Resources.DataWarehouse_ConnectionFailure : string.Format(Resources.DataWarehouse_ConnectionFailure_Message, eventArgs.Message);
        }
        else
        {
            message = eventArgs.Message;
        }

        // Status is translated from the data warehouse enum to the hub's own enum, so clients see
        // only the hub model.
        LiveStreamConnectionState liveStreamConnectionState = new()
        {
            Status = Translate(eventArgs.LiveStreamStatus),
            Message = message
        };

        _logger.LogDebug("Notifying LiveStream connection status changed: Status: {0}, Message: {1}", liveStreamConnectionState.Status, liveStreamConnectionState.Message);
        _liveStreamHubClientNotifier.NotifyLiveStreamPublisherConnectionStatusChanged(liveStreamConnectionState);
    }

    /// <summary>
    /// The event args are ignored. Only the stopped direction is forwarded, as false.
    /// </summary>
    private void LiveStreamPublishStateServiceOnLiveStreamPublishStopped(object sender, LiveStreamPublishStateEventArgs e)
    {
        _liveStreamHubClientNotifier.NotifyLiveStreamPublishStateChanged(false);
    }

    /// <summary>
    /// The event args are ignored. Only the started direction is forwarded, as true.
    /// </summary>
    private void LiveStreamPublishStateServiceOnLiveStreamPublishStarted(object sender, LiveStreamPublishStateEventArgs e)
    {
        _liveStreamHubClientNotifier.NotifyLiveStreamPublishStateChanged(true);
    }

    private void PublishStateHandlerOnPublishableStatusChanged(object sender, CoverageStatusEventArgs e)
    {
        // Coverage changes for every feed except LiveStream are ignored.
        if (e.Feed == FeedType.LiveStream)
        {
            // IsCovered is forwarded unchanged as the publishable flag.
            _liveStreamHubClientNotifier.NotifyLiveStreamPublishableStatusChanged(e.IsCovered);
        }
    }

    /// <summary>
    /// Maps each of the four data warehouse statuses to the hub status of the same name. Any other
    /// value throws ArgumentOutOfRangeException, which escapes the status handler because that
    /// handler has no catch.
    /// </summary>
    private static LiveStreamStatus Translate(DataWarehouse.LiveStream.LiveStreamStatus liveStreamStatus)
    {
        return liveStreamStatus switch
        {
            DataWarehouse.LiveStream.LiveStreamStatus.Connected => LiveStreamStatus.Connected,
            DataWarehouse.LiveStream.LiveStreamStatus.Connecting => LiveStreamStatus.Connecting,
            DataWarehouse.LiveStream.LiveStreamStatus.Disconnected => LiveStreamStatus.Disconnected,
            DataWarehouse.LiveStream.LiveStreamStatus.ConnectionFailure => LiveStreamStatus.ConnectionFailure,
            _ => throw new ArgumentOutOfRangeException(nameof(liveStreamStatus), liveStreamStatus, null)
        };
    }
}
