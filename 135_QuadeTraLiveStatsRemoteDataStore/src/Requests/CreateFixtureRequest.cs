/*
 * Locked-fixture request that adds a Metadata string to the inherited ApplicationKey, FixtureId
 * and LockKey.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class CreateFixtureRequest : LockedFixtureRequest
    {
        [DataMember] public string Metadata { get; set; }
    }
}
