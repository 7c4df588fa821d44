/*
 * Converts between domain events and the remote store's EventDto. Each event is serialized to JSON
 * with the shared remote-storage settings and deserialized with the same settings, so $type
 * information round-trips. GetAppendEventRequest builds an append request from the mapped events,
 * MapEventDto restores an ordered event list, and TranslateGameState maps the domain game state
 * onto the local-storage enum.
 */
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Utils
{
    [ExcludeFromCodeCoverage]
    public class EventDataMapper : IEventDataMapper
    {
        public AppendEventsRequest GetAppendEventRequest(string fixtureId, IEnumerable<Event> events,
            string lockKey)
        {
            var appendEventsRequest =
                new AppendEventsRequest
                {
                    FixtureId = fixtureId,
                    Events = events.Select(MapEvent).ToList(),
                    LockKey = lockKey
                };

            // When there is at least one event, the request's fixture id is overwritten with the
            // first event's FixtureId, so the fixtureId argument is kept only for an empty batch.
            if (appendEventsRequest.Events.Count != 0)
            {
                appendEventsRequest.FixtureId = appendEventsRequest.Events[0].FixtureId;
            }

            return appendEventsRequest;
        }

        public List<Event> MapEventDto(IEnumerable<EventDto> remoteEvents)
        {
            return MapEvents(remoteEvents.ToList());
        }

        public static List<Event> MapEvents(List<EventDto> remoteEvents)
        {
            // Each Data string is deserialized, then sorted by SequenceNo. OrderBy is stable, so
            // events with equal sequence numbers keep their input order. For example, DTOs with
            // sequence numbers 3, 1, 2 come back as 1, 2, 3.
            return remoteEvents
                .Select(x => x.Data)
                .Select(x =>
                    JsonConvert.DeserializeObject<Event>(x,
                        SerializerSettings.RemoteStorageSerializerSettings))
                .ToList()
                .OrderBy(x => x.SequenceNo)
                .ToList();
        }

        public static EventDto MapEvent(Event @event)
        {
            var serializerSettings = SerializerSettings.RemoteStorageSerializerSettings;

            // FixtureId and SequenceNo are copied next to the JSON, so they can be read without
            // parsing Data.
            return new EventDto
            {
                Data = JsonConvert.SerializeObject(@event, serializerSettings),
                FixtureId = @event.FixtureId,
                SequenceNo = @event.SequenceNo
            };
        }
        public static LocalStorage.GameState TranslateGameState(Domain.Shared.GameState? gameState)
        {
            switch (gameState)
            {
                case Domain.Shared.GameState.Preload:
                    return LocalStorage.GameState.Preload;
                case Domain.Shared.GameState.Scoring:
                    return LocalStorage.GameState.Scoring;
                case Domain.Shared.GameState.Paused:
                    return LocalStorage.GameState.Paused;
                case Domain.Shared.GameState.Final:
                    return LocalStorage.GameState.Final;
                default:
                    // A null state, or any value not listed above, becomes the local enum's
                    // default (zero) value.
                    return default(LocalStorage.GameState);
            }
        }
    }
}
