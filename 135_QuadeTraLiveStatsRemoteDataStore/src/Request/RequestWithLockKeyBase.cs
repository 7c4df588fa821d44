/*
 * Adds a lock key to the application key and fixture id of RequestBase.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class RequestWithLockKeyBase : RequestBase
    {
        [DataMember]
        public string LockKey { get; set; }
    }
}
