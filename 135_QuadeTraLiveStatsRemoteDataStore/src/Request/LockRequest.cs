/*
 * Lock request that carries a Force flag alongside the lock key.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class LockRequest : RequestWithLockKeyBase
    {
        [DataMember]
        public bool Force { get; set; }

    }
}
