/*
 * Converts domain events to and from the remote store's event DTOs. Outgoing events are serialized
 * to JSON in the DTO's Data field with the shared remote-storage settings. Incoming DTOs are read
 * back from that field with the same settings.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
using EventDto = QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common.EventDto;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.RemoteStorage.Clients
{
	public class EventDataMapper : IEventDataMapper
	{
		public AppendEventsRequest GetAppendEventRequest(string fixtureId, IEnumerable<Event> events, string lockKey)
		{
			var request = new AppendEventsRequest
			{
				FixtureId = fixtureId,
				Events = events.Select(MapEvent).ToList(),
				LockKey = lockKey
			};

			// When there is at least one event, the fixture id comes from the first mapped event
			// rather than the argument, so the parameter only counts for an empty batch.
			if (request.Events.Count != 0)
				request.FixtureId = request.Events[0].FixtureId;

			return request;
		}

		/// <summary>
		/// Results are sorted by SequenceNo ascending, whatever order the store returned them in.
		/// </summary>
		public List<Event> MapEventDto(IEnumerable<EventDto> remoteEvents) =>
			remoteEvents.Select(x => x.Data)
			   .Select(e => JsonConvert.DeserializeObject<Event>(e, RemoteDataStoreSerializer.RemoteStorageSerializerSettings)!)
			   .OrderBy(x => x.SequenceNo).ToList();

		private static EventDto MapEvent(Event @event) =>
			new()
			{
				Data = JsonConvert.SerializeObject(@event, typeof(EventDto), RemoteDataStoreSerializer.RemoteStorageSerializerSettings),
				FixtureId = @event.FixtureId,
				SequenceNo = @event.SequenceNo
			};
	}
}
