/*
 * Fixture request with its own LockKey property, declared here rather than inherited from
 * LockedFixtureRequest.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class GetFixtureRequest : FixtureRequest
    {
        [DataMember] public string LockKey { get; set; }
    }
}
