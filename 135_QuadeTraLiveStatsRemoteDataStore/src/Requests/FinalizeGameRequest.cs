/*
 * Locked-fixture request that carries an integer EventCount alongside ApplicationKey, FixtureId
 * and LockKey.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class FinalizeGameRequest : LockedFixtureRequest
    {
        [DataMember]
        public int EventCount { get; set; }
    }
}
