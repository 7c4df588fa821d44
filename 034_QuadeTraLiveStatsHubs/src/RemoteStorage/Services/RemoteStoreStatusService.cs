/*
 * Relays remote data store status to hub clients, taking events from two sources: the data store
 * sending services manager and the remote fixture service. Both sources feed the same two
 * handlers, so progress and connection changes from either look identical to clients. Connection
 * events have their state and error type mapped to hub model enums before being sent. Publish
 * events become a RemoteStoreProgress holding the last published and registered event sequence
 * numbers. Publishable-status changes for the RemoteDataStore feed are forwarded as a flag.
 * Subscriptions are made in the constructor and removed in Dispose.
 */
using System;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Interfaces;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Models;
using QuadeTra.LiveStats.Models;
using RemoteModels = QuadeTra.LiveStats.RemoteStorage.Models;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Services;

/// <inheritdoc cref="IRemoteStoreStatusService"/>
public sealed class RemoteStoreStatusService : IRemoteStoreStatusService
{
    private readonly ILogger<RemoteStoreStatusService> _logger;
    /// <summary>
    /// Only the PublishStatusChanged and ConnectionStateChanged events of this field are used.
    /// </summary>
    private readonly INotifyPublishStatusChanged _remoteDataStoreManager;
    private readonly IRemoteFixtureService _remoteFixtureService;
    private readonly IRemoteStoreHubClientNotifier _remoteStoreHubClientNotifier;
    private readonly IPublishStateHandler _publishStateHandler;

    /// <summary>
    /// Initializes a new instance of the <see cref="RemoteStoreStatusService"/> class.
    /// </summary>
    /// <param name="logger"><see cref="ILogger{RemoteStoreStatusService}"/>.</param>
    /// <param name="remoteDataStoreManager"><see cref="IRemoteDataStoreSendingServicesManager"/>.</param>
    /// <param name="remoteStoreHubClientNotifier"><see cref="IRemoteStoreHubClientNotifier"/>.</param>
    /// <param name="remoteFixtureService"><see cref="IRemoteFixtureService"/>.</param>
    /// <param name="publishStateHandler">Cache class to handle the publishable status.</param>
    public RemoteStoreStatusService(
        ILogger<RemoteStoreStatusService> logger,
        IRemoteDataStoreSendingServicesManager remoteDataStoreManager,
        IRemoteStoreHubClientNotifier remoteStoreHubClientNotifier,
        IRemoteFixtureService remoteFixtureService,
        IPublishStateHandler publishStateHandler)
    {
        _logger = logger;
        _remoteDataStoreManager = remoteDataStoreManager;
        _remoteStoreHubClientNotifier = remoteStoreHubClientNotifier;
        _remoteFixtureService = remoteFixtureService;
        _publishStateHandler = publishStateHandler;

        _remoteDataStoreManager.PublishStatusChanged += RemoteDataStoreManagerOnPublishStatusChanged;
        // The handler is named after the manager but also receives the fixture service's events.
        // Only sender tells the two sources apart, and it is not inspected.
        _remoteFixtureService.PublishStatusChanged += RemoteDataStoreManagerOnPublishStatusChanged;
        _remoteDataStoreManager.ConnectionStateChanged += RemoteDataStoreManagerOnConnectionStateChanged;
        _remoteFixtureService.ConnectionStateChanged += RemoteDataStoreManagerOnConnectionStateChanged;
        _publishStateHandler.PublishableStatusChanged += OnPublishableStatusChanged;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _remoteDataStoreManager.PublishStatusChanged -= RemoteDataStoreManagerOnPublishStatusChanged;
        _remoteFixtureService.PublishStatusChanged -= RemoteDataStoreManagerOnPublishStatusChanged;
        _remoteDataStoreManager.ConnectionStateChanged -= RemoteDataStoreManagerOnConnectionStateChanged;
        // Each removal mirrors one subscription in the constructor; a missing one would leave that
        // source calling into the disposed service.
        _remoteFixtureService.ConnectionStateChanged -= RemoteDataStoreManagerOnConnectionStateChanged;
        _publishStateHandler.PublishableStatusChanged -= OnPublishableStatusChanged;
    }

    private void RemoteDataStoreManagerOnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
    {
        // Translate throws ArgumentOutOfRangeException when the connection state is neither
        // Connected nor Disconnected, or when the error type is unmapped. Nothing in this handler
        // catches it, so the exception propagates to the code raising the event.
        var state = new RemoteStoreConnectionState
        {
            Status = Translate(e.ConnectionState),
            ErrorType = Translate(e.ErrorType),
            ErrorMessage = e.ErrorMessage
        };

        // A null ErrorType logs as an empty string, because ToString on a nullable without a value
        // returns an empty string.
        _logger.LogInformation(
            "Notifying remote store connection status changed: State: {0}, ErrorType: {1}",
            state.Status.ToString(),
            state.ErrorType.ToString());

        _remoteStoreHubClientNotifier.NotifyRemoteStoreConnectionStatusChanged(state);
    }

    private void RemoteDataStoreManagerOnPublishStatusChanged(
        object? sender,
        PublishStatusChangedEventArgs e)
    {
        var progress = new RemoteStoreProgress
        {
            FixtureId = e.FixtureId,
            LastPublishedEventSequenceNo = e.LastPublishedEventSequenceNo,
            LastRegisteredEventSequenceNo = e.LastRegisteredEventSequenceNo
        };

        // Logging and the client notification are wrapped so that an exception from either is
        // logged instead of being thrown back to the event source.
        try
        {
            _logger.LogInformation(
                "Notifying remote store progress changed: LastPublishedEventSequenceNo: {0}, LastRegisteredEventSequenceNo: {1}",
                progress.LastPublishedEventSequenceNo,
                progress.LastRegisteredEventSequenceNo);

            _remoteStoreHubClientNotifier.NotifyRemoteStoreStatusChanged(progress);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while getting remote store publish progress.");
        }
    }

    private void OnPublishableStatusChanged(
        object sender,
        CoverageStatusEventArgs e)
    {
        if (e.Feed == FeedType.RemoteDataStore)
        {
            _remoteStoreHubClientNotifier.NotifyRemoteStorePublishableStatusChanged(e.IsCovered);
        }
    }

    /// <summary>
    /// Only two states are mapped; for example, Connected becomes ConnectionStatus.Connected, and
    /// any other value throws.
    /// </summary>
    private static ConnectionStatus Translate(RemoteModels.ConnectionState connectionState)
    {
        switch (connectionState)
        {
            case RemoteModels.ConnectionState.Connected:
                return ConnectionStatus.Connected;
            case RemoteModels.ConnectionState.Disconnected:
                return ConnectionStatus.Disconnected;
            default:
                throw new ArgumentOutOfRangeException(nameof(connectionState), connectionState, null);
        }
    }

    /// <summary>
    /// A null input means no error and maps to null. Each named value maps to the hub enum member
    /// of the same name, and any other value throws.
    /// </summary>
    private static ErrorType? Translate(RemoteModels.ErrorType? errorType)
    {
        switch (errorType)
        {
            case RemoteModels.ErrorType.Forbidden:
                return ErrorType.Forbidden;
            case RemoteModels.ErrorType.NotFound:
                return ErrorType.NotFound;
            case RemoteModels.ErrorType.SequenceMisaligned:
                return ErrorType.SequenceMisaligned;
            case RemoteModels.ErrorType.Validation:
                return ErrorType.Validation;
            case RemoteModels.ErrorType.DataMismatch:
                return ErrorType.DataMismatch;
            case RemoteModels.ErrorType.NotFinalized:
                return ErrorType.NotFinalized;
            case RemoteModels.ErrorType.Unknown:
                return ErrorType.Unknown;
            case null:
                return null;
            default:
                throw new ArgumentOutOfRangeException(nameof(errorType), errorType, null);
        }
    }
}
