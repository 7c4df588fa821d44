/*
 * Turns each VolleyballEvent into outgoing remote messages and publishes them for the event's
 * fixture. The constructor registers HandleEvent with the dispatcher. Each event is translated
 * together with the fixture's shared action value and passed to SendMessages.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using Microsoft.Extensions.Logging;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher;

public sealed class RemoteMessageAggregator : RemoteDataAggregatorBase
{
    private readonly ILogger<RemoteMessageAggregator> _logger;
    private readonly ISharedActionAggregator _sharedActionAggregator;
    private readonly IMessageTranslator _messageTranslator;

    public RemoteMessageAggregator(
        ILogger<RemoteMessageAggregator> logger,
        IPublishStateHandler publishStateHandler,
        IRemoteDataPublishServiceManager remoteDataPublishServiceManager,
        ISharedActionAggregator sharedActionAggregator,
        IMessageTranslator messageTranslator,
        IRemotePublisherPublishStatusRepository remotePublisherRepository,
        IEventStreamSubscriber eventStreamSubscriber)
        : base(publishStateHandler, remoteDataPublishServiceManager, remotePublisherRepository,
            eventStreamSubscriber)
    {
        _logger = logger;
        _sharedActionAggregator = sharedActionAggregator;
        _messageTranslator = messageTranslator;
        // Registration happens once per instance, in the constructor.
        Dispatcher.Register<VolleyballEvent>(this, HandleEvent);
    }


    public void HandleEvent(VolleyballEvent @event)
    {
        try
        {
            // The shared action value is read at handling time, so the translation sees that
            // aggregator's current state for the fixture.
            var sharedActionValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);
            
            var messages = _messageTranslator.CreateMessages(@event, sharedActionValue);

            SendMessages(@event.FixtureId, messages);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while handling event for publishing.");
        }
    }
}
