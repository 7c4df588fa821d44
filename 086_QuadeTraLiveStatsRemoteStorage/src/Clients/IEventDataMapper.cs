/*
 * Contract for mapping events: one method builds an append request from domain events and a lock
 * key, and the other turns stored event DTOs back into domain events.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
using EventDto = QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common.EventDto;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.RemoteStorage.Clients
{
	public interface IEventDataMapper
	{
		AppendEventsRequest GetAppendEventRequest(string fixtureId, IEnumerable<Event> events, string lockKey);
		List<Event> MapEventDto(IEnumerable<EventDto> remoteEvents);
	}
}
