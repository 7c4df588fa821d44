/*
 * Keeps one publish service per fixture and routes writes, start and stop signals, and status
 * changes to it. Writes create a fixture's service on demand, so data arriving before
 * PublishStarted is queued and sent once publishing starts. PublishStopped removes and disposes
 * the service; a later write for that fixture creates a fresh one whose message numbering restarts
 * at 1. Status changes from started services are re-raised through this manager's own
 * PublishStatusChanged event.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteData.Contracts;
using System.Collections.Concurrent;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Models;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Services;

public sealed class RemoteDataPublishServiceManager : IRemoteDataPublishServiceManager
{
    private readonly ILogger<RemoteDataPublishServiceManager> _logger;
    private readonly ConcurrentDictionary<string, IRemoteDataPublishService> _remoteDataPublishers;
    private readonly IRemoteDataPublishServiceFactory _remoteDataPublishServiceFactory;
    
    public event EventHandler<PublishStatusChangedEventArgs> PublishStatusChanged;
    
    public RemoteDataPublishServiceManager(
        IRemoteDataPublishServiceFactory remoteDataPublishServiceFactory,
        IPublishStateService publishStateService,
        ILogger<RemoteDataPublishServiceManager> logger)
    {
        _remoteDataPublishers  = new ConcurrentDictionary<string, IRemoteDataPublishService>();
        _remoteDataPublishServiceFactory = remoteDataPublishServiceFactory;
        _logger = logger;
        
        // Starting and stopping happen only through these handlers, so only signals raised after
        // construction reach the manager.
        publishStateService.PublishStarted += OnPublishStarted;
        publishStateService.PublishStopped += OnPublishStopped;
    }
    
    public RemoteDataPublisherProgress GetRemoteDataPublisherProgress(
        string fixtureId,
        RemoteDataType remoteDataType
    )
    {
        // Null means the fixture has no service, either never written to or already stopped.
        if (!TryGetRemoteDataPublishService(fixtureId, out var service))
        {
            return null;
        }
        
        return service.GetRemoteDataPublisherProgress(fixtureId, remoteDataType);
    }

    public bool TryGetRemoteDataPublishService(string fixtureId, out IRemoteDataPublishService service)
    {
        if (_remoteDataPublishers.TryGetValue(fixtureId, out service))
        {
            return true;
        }

        service = null;
        return false;
    }

    /// <summary>
    /// Every Write overload finds or creates the fixture's service and hands the item on;
    /// exceptions from the service's Write, such as a closed channel, reach the caller.
    /// </summary>
    public void Write(string fixtureId, MessageDto message)
    {
        var remotePublishingService = GetOrCreateRemoteDataService(fixtureId);
        remotePublishingService.Write(message);
    }
    
    public void Write(string fixtureId, IMessage message)
    {
        var remotePublishingService = GetOrCreateRemoteDataService(fixtureId);
        remotePublishingService.Write(message);
    }

    public void Write(string fixtureId, Event @event)
    {
        var remotePublishingService = GetOrCreateRemoteDataService(fixtureId);
        remotePublishingService.Write(@event);
    }

    public void Write(string fixtureId, StatusMessageDto statusMessage)
    {
        var remotePublishingService = GetOrCreateRemoteDataService(fixtureId);
        remotePublishingService.Write(statusMessage);
    }

    public void Write(string fixtureId, UnifiedEvent unifiedEvent)
    {
        var remotePublishingService = GetOrCreateRemoteDataService(fixtureId);
        remotePublishingService.Write(unifiedEvent);
    }

    private IRemoteDataPublishService GetOrCreateRemoteDataService(string fixtureId)
    {
        // Looking up first avoids building a service on every write; if two threads race, both
        // build one, but GetOrAdd stores only one and both get that stored instance.
        if (!_remoteDataPublishers.TryGetValue(fixtureId, out var remotePublishingService))
        {
            remotePublishingService = _remoteDataPublishers.GetOrAdd(fixtureId, _remoteDataPublishServiceFactory.Create(fixtureId));
        }

        return remotePublishingService;
    }

    /// <summary>
    /// Uses the same lookup, so a fixture with no writes yet gets its service here; failures are
    /// logged, not rethrown.
    /// </summary>
    private void OnPublishStarted(object sender, PublishStartedEventArgs args)
    {
        try
        {
            var remotePublishingService = GetOrCreateRemoteDataService(args.FixtureId);
            remotePublishingService.StartPublishing(args.SportId, args.LastPublishedEventSequenceNo, args.LastPublishedMessageSequenceNo);
            // Subscribed after StartPublishing, so only status changes raised after this line are
            // forwarded.
            remotePublishingService.PublishStatusChanged += OnPublishStatusChanged;
        }
        catch(Exception ex)
        {
            _logger.LogError(ex, Resource.ERROR_CouldNotStartPublishing, args.FixtureId);
        }
    }
    
    private void OnPublishStopped(object sender, PublishStateEventArgs args)
    {
        try
        {
            // An unknown or already-stopped fixture is ignored.
            if (!_remoteDataPublishers.TryRemove(args.FixtureId, out var value))
            {
                return;
            }

            // Unsubscribed before disposal so the removed service no longer forwards status
            // changes.
            value.PublishStatusChanged -= OnPublishStatusChanged;
            value.Dispose();
        }
        catch(Exception ex)
        {
            _logger.LogError(ex, Resource.ERROR_CouldNotStopPublishing, args.FixtureId);
        }
    }
    
    /// <summary>
    /// Re-raises with the manager as sender; subscriber exceptions are logged so they never reach
    /// the service that raised the change.
    /// </summary>
    private void OnPublishStatusChanged(object sender, PublishStatusChangedEventArgs args)
    {
        try
        {
            PublishStatusChanged?.Invoke(this, args);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, Resource.ERROR_WhenHandling, nameof(PublishStatusChanged));
        }
    }
}
