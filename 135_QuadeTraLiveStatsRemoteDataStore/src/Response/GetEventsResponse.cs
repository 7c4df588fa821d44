/*
 * Response holding a fixture's events as a list of EventDto, exposed as a public field rather than
 * a property.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Response
{
    [DataContract]
    public class GetEventsResponse
    {
        [DataMember]
        public List<EventDto> Events;
    }
}
