/*
 * Locked-fixture request that adds a boolean Force flag to the inherited ApplicationKey, FixtureId
 * and LockKey.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class LockRequest : LockedFixtureRequest
    {
        [DataMember]
        public bool Force { get; set; }
    }
}
