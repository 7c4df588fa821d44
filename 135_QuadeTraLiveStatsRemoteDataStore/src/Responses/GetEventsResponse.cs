/*
 * Response contract that returns events as a List of EventDto, the same item type that
 * AppendEventsRequest sends.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses
{
    [DataContract]
    public class GetEventsResponse
    {
        [DataMember] public List<EventDto> Events { get; set; }
    }
}
