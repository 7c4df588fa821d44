/*
 * Lock-keyed request that appends a batch of events to a fixture, sending the hash of the last
 * known event along with the EventDto list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class AppendEventsRequest : RequestWithLockKeyBase
    {
        [DataMember]
        public string LastEventHash { get; set; }

        [DataMember]
        public List<EventDto> Events { get; set; }
    }
}
