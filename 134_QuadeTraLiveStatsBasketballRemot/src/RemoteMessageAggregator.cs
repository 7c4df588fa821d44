/*
 * Turns each incoming event for a covered fixture into outgoing basketball messages and publishes
 * them. The dispatcher filter checks publishability before HandleEvent runs. HandleEvent looks up
 * the fixture's remote data value and game state and has the translator build messages. It stamps
 * each message with fixture identifiers, the configured source and the next per-fixture sequence
 * number, then hands it to the base class for writing.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Connection;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using GsBasketballEvent = MatchState.Platform.Ingestion.Contracts.Basketball.BasketballEvent;
using EventDto = QuadeTra.LiveStats.DataContracts.Events.EventDto;
using Fixture = MatchState.Platform.Ingestion.Contracts.Basketball.Fixture;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher;

public sealed class RemoteMessageAggregator : RemoteDataAggregatorBase
{
    private readonly ILogger<RemoteMessageAggregator> _logger;
    private readonly IGameAggregator _gameAggregator;
    private readonly IMessageTranslator _messageTranslator;
    private readonly EventSource _eventSource;

    public RemoteMessageAggregator(
        ILogger<RemoteMessageAggregator> logger,
        IPublishStateHandler publishStateHandler,
        IRemoteDataPublishServiceManager remoteDataPublishServiceManager,
        IGameAggregator gameAggregator,
        IMessageTranslator messageTranslator,
        IRemotePublisherPublishStatusRepository remotePublisherRepository,
        IEventStreamSubscriber eventStreamSubscriber,
        IPublishingFixtureIdHelper publishingFixtureIdHelper,
        IOptions<RemoteMessageAggregatorOptions> options)
        : base(publishStateHandler, remoteDataPublishServiceManager, remotePublisherRepository, publishingFixtureIdHelper, eventStreamSubscriber)
    {
        _logger = logger;
        _gameAggregator = gameAggregator;
        _messageTranslator = messageTranslator;
        // The source is mapped once here, and any string not matched in MapEventSource becomes
        // EventSource.Unknown.
        _eventSource = MapEventSource(options.Value.Source);
        // The IsPublishable predicate filters events, so HandleEvent only sees fixtures whose
        // publish state is covered.
        Dispatcher.Register<EventDto>(
            this,
            HandleEvent,
            IsPublishable
        );
    }

    private void HandleEvent(EventDto @event)
    {
        try
        {
            var remoteDataValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var gameValue = _gameAggregator.GetAggregatedValue(@event.FixtureId);

            var gameId = gameValue.GameSetup.GameInfo?.Id;
            // Without a game ID the event is dropped before translation, so no sequence numbers
            // are used.
            if (gameId is null)
            {
                _logger.LogWarning("Fixture ID is not available for game.");
                return;
            }

            var messages = _messageTranslator.CreateMessages(@event, remoteDataValue, gameValue);
            foreach (var message in messages)
            {
                // A missing QuadeTraId gives an empty fixture ID here and in Fixture.Id below.
                message.FixtureId = gameId.QuadeTraId?.ToString() ?? string.Empty;
                message.Source = _eventSource;
                // Numbers come from the shared per-fixture counter in message order, so an event
                // yielding three messages after number 4 gets 5, 6 and 7.
                message.Audit.SequenceNumber = remoteDataValue.GetNextSequenceNo();
                message.Fixture = new Fixture
                {
                    Id = gameId.QuadeTraId?.ToString() ?? string.Empty,
                    ExternalIds = new Dictionary<string, string>
                    {
                        { "statsEngineId", gameId.StatsEngineId?.ToString() ?? string.Empty }
                    }
                };

                SendMessage(message);
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error while handling event for publishing.");
        }
    }
    
    private static EventSource MapEventSource(string source) =>
        source switch
        {
            "GeniusLiveStats" => EventSource.GeniusLiveStats,
            "GeniusLiveStatsTest" => EventSource.GeniusLiveStatsTest,
            "GeniusScoresheet" => EventSource.GeniusScoresheet,
            "GeniusScoresheetTest" => EventSource.GeniusScoresheetTest,
            _ => EventSource.Unknown
        };

    /// <summary>
    /// Adapts the fixture-ID check to the event-based filter signature that the dispatcher
    /// registration uses.
    /// </summary>
    private bool IsPublishable(EventDto @event) => IsPublishable(@event.FixtureId);
}

/// <summary>
/// Holds the configured source name that the constructor maps to an EventSource.
/// </summary>
public sealed class RemoteMessageAggregatorOptions
{
    public required string Source { get; init; }
}
