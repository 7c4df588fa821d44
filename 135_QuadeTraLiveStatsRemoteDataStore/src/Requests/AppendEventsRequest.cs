/*
 * Request to append a list of EventDto items to a fixture, plus LastEventHash; ApplicationKey,
 * FixtureId and LockKey are inherited through LockedFixtureRequest.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;


namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class AppendEventsRequest : LockedFixtureRequest
    {
        [DataMember] public string LastEventHash { get; set; }

        [DataMember] public List<EventDto> Events { get; set; }
    }
}
