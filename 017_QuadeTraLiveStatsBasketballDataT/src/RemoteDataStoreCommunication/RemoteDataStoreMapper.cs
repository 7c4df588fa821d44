/*
 * Events go out as `EventDto` records, each holding its event serialized to JSON with its fixture
 * id and sequence number. Remote records come back in the same form. Reads deserialize each
 * payload into the concrete event type and return the events sorted by sequence number. Metadata
 * and fixture data are plain JSON strings read with the same restricted settings.
 */
using System.Linq;
using System.Collections.Generic;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using EventDto = QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common.EventDto;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    /// <summary>
    /// Converts between local events and game details and the JSON payloads held by the remote data
    /// store, always with the shared serializer settings; payloads read back bind only the program's
    /// own types.
    /// </summary>
    public class RemoteDataStoreMapper:IEventDataMapper 
    {
        /// <summary>
        /// Built once from the shared defaults with the binder added. Only the read paths use it,
        /// while writes use the defaults directly.
        /// </summary>
        private static readonly JsonSerializerSettings ReadSettings =
            new(CommonSerializerSettings.DefaultSerializerSettings) { SerializationBinder = new ProgramTypesSerializationBinder() };
       
        public AppendEventsRequest GetAppendEventRequest(string fixtureId, IEnumerable<Event> events, string lockKey)
        {
            var request = new AppendEventsRequest
            {
                FixtureId = fixtureId,
                Events = events.Select(MapEvent).ToList(),
                LockKey = lockKey
            };
           
            // With at least one event, the first event's fixture id replaces the argument. For
            // example, fixtureId "A" with events on "B" sends "B". The argument survives only for
            // an empty batch.
            if (request.Events.Count != 0)
            {
                request.FixtureId = request.Events[0].FixtureId;
            }
            return request;
        }

     
        private EventDto MapEvent(Event eventDto)
        {
            return new()
            {
                Data = JsonConvert.SerializeObject(eventDto, typeof(Event),
                    CommonSerializerSettings.DefaultSerializerSettings), FixtureId = eventDto.FixtureId,
                SequenceNo = eventDto.SequenceNo
            };
        }

        public Metadata MapMetadata(string metadata)
        {
            return JsonConvert.DeserializeObject<Metadata>(metadata,ReadSettings);
        }

        public List <Event>MapEventDto(IEnumerable<EventDto> remoteEvents)
        {
           // Remote order is not relied on. Payloads with sequence numbers 3, 1, 2 come back as 1,
           // 2, 3.
           return remoteEvents.Select(x=>x.Data).Select(e => JsonConvert.DeserializeObject<QuadeTra.LiveStats.DataContracts.Events.EventDto>(e,ReadSettings)).OrderBy(x=>x.SequenceNo).ToList<Event>();
        }

        public FixtureData MapFixtureData(string printSettings)
        {
            return JsonConvert.DeserializeObject<FixtureData>(printSettings,ReadSettings);
        }
    }
}
